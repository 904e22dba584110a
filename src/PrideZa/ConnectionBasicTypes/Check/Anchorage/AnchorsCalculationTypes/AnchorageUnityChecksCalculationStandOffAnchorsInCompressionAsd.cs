using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Unity checks of a stand-off anchor in compression (Asd variant).
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInCompressionAsd : AnchorageCalculationDecorator
	{
		public AnchorageUnityChecksCalculationStandOffAnchorsInCompressionAsd(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.UnityCheckShearMax), nameof(BoltCheckResData.InteractionTensionShearSteel));
		}
	}
}
