using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Pull-out of an anchor with a head or washer.
	/// </summary>
	public class AnchorageWashersTensionPulloutCalculation : AnchorageCalculationDecorator
	{
		public AnchorageWashersTensionPulloutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.ConcretePullOutResistance));
		}
	}
}
