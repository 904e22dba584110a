namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Builds the anchorage calculation chain of one anchor result for the design code.
	/// </summary>
	public interface IAnchorageTypeFactory
	{
		IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx);

		IAnchorageCalculation GetAnchorageCalculation(IAnchorCheckResData ctx, IAnchorageCalculationHook hook);
	}
}
