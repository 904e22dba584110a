namespace PrideZa.AdvanceSteel
{
  using System;

  /// <summary>
  /// Double extension.
  /// </summary>
  public static class DoubleExtension
  {

    /// <summary>
    /// The epsilon.
    /// </summary>
    internal static double ZeroTolerance = 0.000000001;

    /// <summary>
    /// Check if value is zero.
    /// </summary>
    /// <param name="number">Number to check.</param>
    /// <returns>True number is zero.</returns>
    public static bool IsZero(this double number)
    {
      // The default tolerance here is 1e-9, which is ten times the default used by IsEqual.
      return Math.Abs(number) < DoubleExtension.ZeroTolerance;
    }

    /// <summary>
    /// Check if value is zero.
    /// </summary>
    /// <param name="number">Number to check.</param>
    /// <param name="tolerance">Tolerance.</param>
    /// <returns>True number is zero.</returns>
    public static bool IsZero(this double number, double tolerance)
    {
      return Math.Abs(number) < tolerance;
    }

    /// <summary>
    /// Check if two values are equal.
    /// </summary>
    /// <param name="leftValue">
    /// The left value.
    /// </param>
    /// <param name="rightValue">
    /// The right value.
    /// </param>
    /// <param name="tolerance">
    /// The tolerance.
    /// </param>
    /// <returns>
    /// Values are equal.
    /// </returns>
    public static bool IsEqual(this double leftValue, double rightValue, double tolerance = 0.0000000001)
    {
      // Equal infinities are treated as equal because their difference would be NaN, and NaN
      // compared with the tolerance is false.
      if ((double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue)) || (double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue)))
      {
        return true;
      }

      // The comparison is inclusive, so a difference exactly equal to the tolerance still counts
      // as equal.
      return Math.Abs(leftValue - rightValue) <= tolerance;
    }

    /// <summary>
    /// Check if the left value is greater than the right value.
    /// </summary>
    /// <param name="leftValue">
    /// The left value.
    /// </param>
    /// <param name="rightValue">
    /// The right value.
    /// </param>
    /// <param name="tolerance">
    /// The tolerance.
    /// </param>
    /// <returns>
    /// Left value is greater.
    /// </returns>
    public static bool IsGreater(this double leftValue, double rightValue, double tolerance = 0.0000000001)
    {
      // Left must exceed right by at least the tolerance, so 1.0 is not greater than 1.0 + 1e-11.
      return leftValue - rightValue >= tolerance;
    }

    /// <summary>
    /// Check if the left value is greater than or equal to the right value.
    /// </summary>
    /// <param name="leftValue">
    /// The left value.
    /// </param>
    /// <param name="rightValue">
    /// The right value.
    /// </param>
    /// <param name="tolerance">
    /// The tolerance.
    /// </param>
    /// <returns>
    /// Left value is greater or equal.
    /// </returns>
    public static bool IsGreaterOrEqual(this double leftValue, double rightValue, double tolerance = 0.0000000001)
    {
      if ((double.IsPositiveInfinity(leftValue) && double.IsPositiveInfinity(rightValue)) || (double.IsNegativeInfinity(leftValue) && double.IsNegativeInfinity(rightValue)))
      {
        return true;
      }

      // This is true whenever left is at most the tolerance below right, so near-equal values also
      // pass.
      return rightValue - leftValue <= tolerance;
    }
  }

}
