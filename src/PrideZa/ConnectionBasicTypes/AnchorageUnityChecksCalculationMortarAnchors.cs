using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationMortarAnchors is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchors : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for mortar anchors
		/// </summary>
		public AnchorageUnityChecksCalculationMortarAnchors(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// This check is used for mortar contact under codes outside the Eurocode family,
			// CsaAisc, Aisc ASD and ACI 318-25. It is the same interaction check as for direct
			// contact.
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
