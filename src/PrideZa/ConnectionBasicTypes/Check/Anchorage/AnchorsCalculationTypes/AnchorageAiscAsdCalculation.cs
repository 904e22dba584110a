using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Aisc ASD (plate not on a gap): the steel resistances and utilisations of the anchor, which replace most other steps.
	/// </summary>
	public class AnchorageAiscAsdCalculation : AnchorageCalculationDecorator
	{
		public AnchorageAiscAsdCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltTensionResistance), nameof(BoltCheckResData.BoltShearResistanceAnchor), nameof(BoltCheckResData.UnityCheckTensionMax), nameof(BoltCheckResData.UnityCheckShearMax), nameof(BoltCheckResData.InteractionTensionShear));
		}
	}
}
