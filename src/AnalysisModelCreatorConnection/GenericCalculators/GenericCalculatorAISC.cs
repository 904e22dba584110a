using GALVENO.StructModel.CodeEditions;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Data;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	/// <summary>
	/// Rules of the anchor design of ACI 318 (chapter 17) that the American checks and their report
	/// share.
	/// </summary>
	public static class GenericCalculatorAISC
	{
		/// <summary>
		/// The strength modification factors ψ_a and the breakout compression field factor ψ_cm,N
		/// belong to ACI 318-25 and later editions.
		/// </summary>
		public static bool UseStrengthModificationFactorsForAnchors(ICodeEditionData codeEditionData) =>
			codeEditionData.ConcreteEdition >= ConcreteCodeEdition.Aci_318_25;

		/// <summary>
		/// ψ_cm,N = 1 when c_a,min &lt; 1.5·h_ef, when C/N &lt; 0.8 or when z/h_ef ≥ 1.5 (C resultant
		/// compression under the plate, N tension of the anchor group, z lever arm between them).
		/// </summary>
		public static bool ShouldBeFactorPsiCmnConsideredAsOne(double caMin, double heff, double compressionForce, double tensionForce, double leverArm) =>
			caMin < 1.5 * heff || compressionForce < 0.8 * tensionForce || leverArm >= 1.5 * heff;

		/// <summary>
		/// N_b = 16·λ_a·√f'c·h_ef^(5/3) (3.9 in SI) for cast-in headed studs and headed bolts with
		/// 11 in ≤ h_ef ≤ 25 in (ACI 318-19 17.6.2.2.3).
		/// </summary>
		public static bool UseAlternativeEquationForBasicBreakoutStrengthInTension(AnchorType anchorType, double heff)
		{
			bool isHeadedCastIn = AnchorCalculatorHelper.IsHeadedStudAnchor(anchorType) ||
				anchorType == AnchorType.WasherPlateRectangular || anchorType == AnchorType.WasherPlateCircular;
			return isHeadedCastIn && heff >= GenericCalculatorCommon.InchesToMeters(11.0) && heff <= GenericCalculatorCommon.InchesToMeters(25.0);
		}
	}
}
