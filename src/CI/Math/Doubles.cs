using System;

namespace CI.Math
{
	/// <summary>Comparisons of doubles within a tolerance.</summary>
	public static class Doubles
	{
		public static bool Near(double a, double b, double tolerance) => System.Math.Abs(a - b) <= tolerance;

		public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

		public static bool IsGreaterOrEqual(double a, double b, double tolerance) => b - a <= tolerance;

		public static bool IsLessOrEqual(double a, double b, double tolerance) => a - b <= tolerance;
	}
}
