using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Steel failure of the anchor under shear without lever arm (direct contact).
	/// </summary>
	public class AnchorageBaseShearCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltShearResistanceAnchor), nameof(BoltCheckResData.UnityCheckShearMax), nameof(BoltCheckResData.InteractionTensionShearSteel));
		}
	}
}
