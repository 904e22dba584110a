using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Steel failure of the anchor under tension.
	/// </summary>
	public class AnchorageBaseTensionCalculation : AnchorageCalculationDecorator
	{
		public AnchorageBaseTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.BoltTensionResistance), nameof(BoltCheckResData.UnityCheckTensionMax));
		}
	}
}
