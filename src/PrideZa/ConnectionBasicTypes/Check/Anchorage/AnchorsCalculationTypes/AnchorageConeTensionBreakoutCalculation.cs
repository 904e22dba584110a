using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Concrete cone breakout in tension.
	/// </summary>
	public class AnchorageConeTensionBreakoutCalculation : AnchorageCalculationDecorator
	{
		public AnchorageConeTensionBreakoutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.ConeBreakoutResistance), nameof(BoltCheckResData.UnityCheckTensionMax));
		}
	}
}
