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

		/// <summary>
		/// The value at <paramref name="x"/> of the line through (<paramref name="x1"/>, <paramref name="y1"/>) and (<paramref name="x2"/>,
		/// <paramref name="y2"/>); without <paramref name="extrapolate"/> an <paramref name="x"/> beyond the two keeps the value at the nearer one.
		/// Coinciding <paramref name="x1"/> and <paramref name="x2"/> give <paramref name="y1"/>.
		/// </summary>
		public static double LinearInterpolation(double x1, double y1, double x2, double y2, double x, bool extrapolate)
		{
			if (x1 == x2)
			{
				return y1;
			}

			double t = (x - x1) / (x2 - x1);
			if (!extrapolate)
			{
				t = Math.Max(0, Math.Min(1, t));
			}

			return y1 + (y2 - y1) * t;
		}
	}
}
