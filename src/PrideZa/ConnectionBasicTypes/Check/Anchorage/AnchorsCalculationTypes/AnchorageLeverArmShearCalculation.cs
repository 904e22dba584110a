using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Steel failure of the anchor under shear with lever arm (mortar contact).
	/// </summary>
	public class AnchorageLeverArmShearCalculation : AnchorageCalculationDecorator
	{
		public AnchorageLeverArmShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltShearResistanceAnchorLeverArm), nameof(BoltCheckResData.UnityCheckShearMax), nameof(BoltCheckResData.InteractionTensionShearSteel));
		}
	}
}
