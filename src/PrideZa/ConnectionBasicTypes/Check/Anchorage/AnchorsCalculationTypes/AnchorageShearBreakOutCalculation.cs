using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes
{
	/// <summary>
	/// Concrete edge failure in shear and the concrete tension and shear interaction.
	/// </summary>
	public class AnchorageShearBreakOutCalculation : AnchorageCalculationDecorator
	{
		public AnchorageShearBreakOutCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			SetViewProperties(nameof(BoltCheckResData.ConcreteShearBreakOutResistance), nameof(BoltCheckResData.InteractionTensionShearConcrete));
		}
	}
}
