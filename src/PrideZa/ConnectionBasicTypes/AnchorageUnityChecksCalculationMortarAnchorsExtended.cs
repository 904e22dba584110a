using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationMortarAnchorsExtended is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchorsExtended : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for mortar anchors extended
		/// </summary>
		public AnchorageUnityChecksCalculationMortarAnchorsExtended(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// This check is selected for mortar contact under the Eurocode family, or Aisc LRFD
			// with ACI 318-25. The check and the displayed properties match the plain mortar
			// variant.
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
