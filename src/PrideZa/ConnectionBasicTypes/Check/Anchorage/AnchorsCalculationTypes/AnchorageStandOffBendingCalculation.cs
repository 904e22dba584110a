using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Bending resistance of a stand-off anchor (gap contact).
	/// </summary>
	public class AnchorageStandOffBendingCalculation : AnchorageCalculationDecorator
	{
		public AnchorageStandOffBendingCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltMomentForce), nameof(BoltCheckResData.MomentResistance));
		}
	}
}
