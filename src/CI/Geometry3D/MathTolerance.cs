namespace CI.Geometry3D
{
	/// <summary>Comparisons of values within a given tolerance.</summary>
	public static class MathTolerance
	{
		/// <summary>True when the value lies within the tolerance of zero.</summary>
		public static bool IsZero(double value, double tolerance)
		{
			return System.Math.Abs(value) <= tolerance;
		}

		/// <summary>True when the value lies within the tolerance of zero (the same as IsZero).</summary>
		public static bool AreAlmostEqual(double value, double tolerance)
		{
			return IsZero(value, tolerance);
		}

		/// <summary>True when the two points lie within the tolerance of each other.</summary>
		public static bool AreAlmostEqual(CI.GiCL2D.Point2D a, CI.GiCL2D.Point2D b, double tolerance)
		{
			return System.Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)) <= tolerance;
		}

		/// <summary>True when a exceeds b by more than the tolerance.</summary>
		public static bool IsGreater(double a, double b, double tolerance)
		{
			return a - b > tolerance;
		}

		/// <summary>True when a is below b by more than the tolerance.</summary>
		public static bool IsLess(double a, double b, double tolerance)
		{
			return b - a > tolerance;
		}

		/// <summary>True when a is not below b by more than the tolerance.</summary>
		public static bool IsGreaterOrEqual(double a, double b, double tolerance)
		{
			return !IsLess(a, b, tolerance);
		}
	}
}
