using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Concrete blow-out of an anchor with a head or washer.
	/// </summary>
	public class AnchorageWashersTensionBlowoutCalculation : AnchorageCalculationDecorator
	{
		public AnchorageWashersTensionBlowoutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.ConcreteEdgeFailureResistance));
		}
	}
}
