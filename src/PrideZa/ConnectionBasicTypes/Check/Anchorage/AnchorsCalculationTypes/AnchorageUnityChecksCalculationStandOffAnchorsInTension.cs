using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Unity checks of a stand-off anchor in tension.
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInTension : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationStandOffAnchorsInTension(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.UnityCheckTensionMax), nameof(BoltCheckResData.UnityCheckShearMax), nameof(BoltCheckResData.InteractionTensionShearSteel));
		}
	}
}
