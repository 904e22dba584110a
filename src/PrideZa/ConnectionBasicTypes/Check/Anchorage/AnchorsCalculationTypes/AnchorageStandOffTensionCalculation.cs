using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Tensile resistance of a stand-off anchor (gap contact).
	/// </summary>
	public class AnchorageStandOffTensionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageStandOffTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.StandOffGap), nameof(BoltCheckResData.BoltTensionResistance), nameof(BoltCheckResData.UnityCheckTensionMax));
		}
	}
}
