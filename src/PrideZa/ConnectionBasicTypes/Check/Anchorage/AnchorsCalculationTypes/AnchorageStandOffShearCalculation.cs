using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Shear resistance of a stand-off anchor (gap contact).
	/// </summary>
	public class AnchorageStandOffShearCalculation : AnchorageCalculationDecorator
	{
		public AnchorageStandOffShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltShearResistanceAnchor), nameof(BoltCheckResData.UnityCheckShearMax));
		}
	}
}
