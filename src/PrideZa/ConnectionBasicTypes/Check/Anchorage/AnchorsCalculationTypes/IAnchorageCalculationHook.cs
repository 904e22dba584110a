namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Handed by AnchorageTypeFactory to every step of the anchorage calculation chain; may be null.
	/// </summary>
	public interface IAnchorageCalculationHook
	{
	}
}
