namespace GALVENO.Results.Checks
{
	/// <summary>
	/// Comparisons of a checked value against its limit.
	/// </summary>
	public static class CheckInfo
	{
		/// <summary>The precision of the comparisons.</summary>
		public const double Precision = 1e-10;

		/// <summary>True when the value does not exceed the limit by more than the precision.</summary>
		public static bool IfLeq(double value, double limit)
		{
			return value - limit <= Precision;
		}
	}
}
