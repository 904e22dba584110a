namespace CI.Common.Extensions
{
	/// <summary>Comparisons of doubles within a tolerance.</summary>
	public static class DoubleExtensions
	{
		/// <summary>True when the two values differ by no more than the tolerance.</summary>
		public static bool IsAlmostEqual(this double a, double b, double tolerance)
		{
			return System.Math.Abs(a - b) <= tolerance;
		}
	}
}
