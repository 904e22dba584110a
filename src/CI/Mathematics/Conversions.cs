namespace CI.Mathematics
{
	/// <summary>Conversions of values into the system units the model stores (SI).</summary>
	public static class Conversions
	{
		private const double SecondsPerDay = 86400.0;

		/// <summary>A time in days as a time in the system unit, the second.</summary>
		public static double DaysToSystem(double days)
		{
			return days * SecondsPerDay;
		}
	}
}
