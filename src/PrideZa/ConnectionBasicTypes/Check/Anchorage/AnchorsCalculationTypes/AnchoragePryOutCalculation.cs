using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Concrete pry-out failure in shear.
	/// </summary>
	public class AnchoragePryOutCalculation : AnchorageCalculationDecorator
	{
		public AnchoragePryOutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.ConcretePryOutfailureResistance));
		}
	}
}
