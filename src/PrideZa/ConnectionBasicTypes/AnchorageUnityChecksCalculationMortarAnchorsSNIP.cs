using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationMortarAnchorsSNIP is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationMortarAnchorsSNIP : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for mortar anchors SNIP
		/// </summary>
		public AnchorageUnityChecksCalculationMortarAnchorsSNIP(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// This check is selected only for mortar contact with CsaAisc. It applies the same
			// tension-shear interaction and shows the same tension, shear and interaction values.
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
