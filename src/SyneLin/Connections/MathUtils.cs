using System;

namespace SyneLin.Connections
{
	/// <summary>Comparisons of doubles within a tolerance, used by the connection model and topology.</summary>
	public static class MathUtils
	{
		public static bool EQ(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool IsEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool AreEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool AlmostEqual(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;

		public static bool IsZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

		public static bool IsAlmostZero(double value, double tolerance) => Math.Abs(value) <= tolerance;

		public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

		public static bool IsGreaterOrEqual(double a, double b, double tolerance) => b - a <= tolerance;

		public static bool IsLessOrEqual(double a, double b, double tolerance) => a - b <= tolerance;
	}
}
