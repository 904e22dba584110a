using System;

namespace SyneLin.Connections
{
	/// <summary>Comparisons of doubles within a tolerance, used by the connection commands.</summary>
	public static class MathTools
	{
		public static bool IsZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

		public static bool EqualsTol(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool AreValuesEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

		public static bool IsLess(double a, double b, double tolerance) => b - a > tolerance;

		public static bool IsLesser(double a, double b, double tolerance) => b - a > tolerance;

		public static bool IsLessOrEqual(double a, double b, double tolerance) => a - b <= tolerance;

		/// <summary>True when <paramref name="value"/> lies in [min, max], widened by the tolerance.</summary>
		public static bool IsInRange(double min, double max, double value, double tolerance) => value >= min - tolerance && value <= max + tolerance;
	}
}
