using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using System.Linq.Expressions;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// AnchorageUnityChecksCalculationDirectAnchors is a decorator for calculate additional parameters of AnchorsCalculation
	/// </summary>
	public class AnchorageUnityChecksCalculationDirectAnchors : AnchorageCalculationDecorator
	{
		/// <summary>
		/// Sets the unity checks for direct anchors
		/// </summary>
		public AnchorageUnityChecksCalculationDirectAnchors(IAnchorageCalculation anchorsCalculation, bool isExecutable, IAnchorageCalculationHook hook)
			: base(anchorsCalculation, isExecutable, hook)
		{
			// This check runs only when the factory's direct-contact condition holds for codes
			// outside the Eurocode family and Aisc ASD. It combines tension and shear on the same
			// anchor.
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
