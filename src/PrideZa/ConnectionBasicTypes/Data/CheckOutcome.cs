namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Outcome of a check that may also be skipped (not needed, for information only) or fail to compute.
	/// </summary>
	public enum CheckOutcome
	{
		NotNeeded,
		Passed,
		Failed,
		Info,
		CalculationError,
	}
}
