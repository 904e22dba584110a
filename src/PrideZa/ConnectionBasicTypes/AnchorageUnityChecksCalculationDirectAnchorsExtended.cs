using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationDirectAnchorsExtended is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationDirectAnchorsExtended : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for direct anchors extended
		/// </summary>
		public AnchorageUnityChecksCalculationDirectAnchorsExtended(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// This check is selected for direct contact under the Eurocode family, or Aisc LRFD
			// with ACI 318-25. It uses the same tension-shear interaction check as the plain
			// direct variant.
			Expression[] checks =
			[
				GetMethodInfo<ICommonAnchorChecks>(i => i.InteractionTensionShearCheck())
			];
			SetChecks(checks);
			// We added some properties that we will output in view.
			SetViewProperties(nameof(UnityCheckTensionMax), nameof(UnityCheckShearMax), nameof(InteractionTensionShear));
		}
	}
}
