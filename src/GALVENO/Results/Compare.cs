namespace GALVENO.Results
{
	/// <summary>
	/// Comparisons of result values with an absolute tolerance.
	/// </summary>
	public static class Compare
	{
		/// <summary>True when a exceeds b by more than tolerance.</summary>
		public static bool IsAbsoluteBigger(double a, double b, double tolerance)
		{
			return a - b > tolerance;
		}

		/// <summary>True when a is below b by more than tolerance.</summary>
		public static bool IsAbsoluteSmaller(double a, double b, double tolerance)
		{
			return b - a > tolerance;
		}
	}
}
