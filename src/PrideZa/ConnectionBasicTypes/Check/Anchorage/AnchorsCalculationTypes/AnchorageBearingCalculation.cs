using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Bearing of the anchor; the last step of every chain.
	/// </summary>
	public class AnchorageBearingCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBearingCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.UnityCheckBearing));
		}
	}
}
