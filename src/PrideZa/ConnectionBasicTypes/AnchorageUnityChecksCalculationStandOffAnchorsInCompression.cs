using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationStandOffAnchorsInCompression is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationStandOffAnchorsInCompression : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for stand off anchors in compression
		/// </summary>
		public AnchorageUnityChecksCalculationStandOffAnchorsInCompression(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// A stand-off anchor in compression uses the steel-only interaction check. Tension
			// utilisation is not listed among the shown properties, so only shear and steel
			// interaction are displayed.
			Expression[] checks =
			[
				GetMethodInfo<IStandOffAnchorSteelInteractionChecks>(i => i.InteractionTensionShearSteelCheck())
			];
			SetChecks(checks);
			// We added some properties that we will output in view.
			SetViewProperties(nameof(UnityCheckShearMax), nameof(InteractionTensionShearSteel));
		}
	}
}
