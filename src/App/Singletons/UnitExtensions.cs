using System.Runtime.CompilerServices;

namespace App.Singletons
{
	/// <summary>
	/// Unit conversions and comparisons of doubles within a tolerance epsilon. Internal values are
	/// in metres.
	/// </summary>
	internal static class UnitExtensions
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double ToMillimetres(this double meters)
		{
			// Dividing by 0.001 can differ from multiplying by 1000 in the last bits, so
			// ToMillimetres(ToMetres(x)) may not return exactly x.
			return meters / 0.001;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double ToMetres(this double millimeters)
		{
			return millimeters * 0.001;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double InchesToMetres(this double inch)
		{
			return inch * 0.0254;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double PoundForceToNewtons(this double libra)
		{
			return libra * 4.4482216;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double PsiToKilopascals(this double PSI)
		{
			return PSI * 6.89475728;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double ToMassPerLength(this double value)
		{
			// This is a fixed scale factor with no unit check, so the input must already be in the
			// unit the factor expects.
			return value * 70.306957829636;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double DegreesToRadians(this double degree)
		{
			return degree / 180.0 * System.Math.PI;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double RadiansToDegrees(this double radian)
		{
			return radian * 180.0 / System.Math.PI;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static double SlopePercentToRadians(this double deg)
		{
			// The arctangent is applied to the percent value divided by 100. For example, 100
			// gives atan(1), about 0.785.
			return System.Math.Atan(deg / 100.0);
		}
		/// <summary>
		/// Checks the sign of the first argument regarding to the second argument.
		/// In case that the first one is greater than the second one, it returns true.
		/// </summary>
		/// <param name="epsilon"> if equal finds in interval, where the first number is greater</param>
		/// <result>
		/// Returns if the first number is greater than the second number
		/// </result>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool IsGreaterThan(this double thisNum, double cmpNum, double epsilon = 1E-10)
		{
			// The difference must be at least epsilon, so numbers within epsilon of each other are
			// not greater. NaN on either side gives false.
			return thisNum - cmpNum >= epsilon;
		}
		/// <summary>
		/// Checks whether the first number is greater than or equal to the second one.
		/// </summary>
		/// <result>
		/// Result is true if both numbers are nan or both are +-inf, or if the second number exceeds the first one by at most epsilon
		/// </result>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool IsGreaterThanOrEqual(this double thisNum, double cmpNum, double epsilon = 1E-10)
		{
			// With two infinities, the result is true whatever their signs, so -inf counts as
			// greater than or equal to +inf.
			if (double.IsNaN(thisNum) && double.IsNaN(cmpNum) || double.IsInfinity(thisNum) && double.IsInfinity(cmpNum))
			{
				return true;
			}
			return cmpNum - thisNum <= epsilon;
		}
		/// <summary>
		/// Checks the sign of the first argument regarding to the second argument.
		/// In case that the first one is lower than the second one, it returns true.
		/// </summary>
		/// <param name="epsilon">if equals finds in interval, where the second number is greater</param>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool IsLessThan(this double thisNum, double cmpNum, double epsilon = 1E-10)
		{
			// This mirrors IsGreaterThan, so a difference smaller than epsilon counts as not less.
			return cmpNum - thisNum >= epsilon;
		}
		/// <summary>
		/// Checks whether the first number is lower than or equal to the second one.
		/// </summary>
		/// <result>
		/// Result is true if both numbers are nan or both are +-inf, or if the difference of the given numbers lays in (-inf, epsilon)
		/// </result>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool IsLessThanOrEqual(this double thisNum, double cmpNum, double epsilon = 1E-10)
		{
			if (double.IsNaN(thisNum) && double.IsNaN(cmpNum) || double.IsInfinity(thisNum) && double.IsInfinity(cmpNum))
			{
				return true;
			}
			return thisNum - cmpNum <= epsilon;
		}
	}
}
