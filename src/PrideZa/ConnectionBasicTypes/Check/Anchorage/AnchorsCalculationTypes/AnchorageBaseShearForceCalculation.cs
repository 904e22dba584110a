using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Shows the shear force of an anchor unless only a shear lug carries the shear.
	/// </summary>
	public class AnchorageBaseShearForceCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseShearForceCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltShearForce));
		}
	}
}
