using PrideZa.Connections.Report.Helpers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.PresentationLogic.CheckTables.Helpers
{
	/// <summary>
	/// Symbols and code references of the anchor steel resistances, by anchor type: reinforcing bars
	/// are cited by the reinforcement clauses; in the European codes washer plate and hook anchors are
	/// checked as bolts (F_t,Rd, F_vb,Rd) and the other anchors as fasteners (N_Rd,s, V_Rd,s).
	/// </summary>
	public static class AnchorsHelper
	{
		public static string GetAmericanTensionResistanceCodeReference(ICodeReferenceProvider codeReferenceProvider, AnchorType anchorType) =>
			AnchorCalculatorHelper.IsReinforcementAnchor(anchorType)
				? codeReferenceProvider.GetConcrete(ReferenceConcrete.ReinforcementTensileRes)
				: codeReferenceProvider.GetConcrete(ReferenceConcrete.SteelAnchorTensileRes);

		public static string GetAmericanShearResistanceCodeReference(ICodeReferenceProvider codeReferenceProvider, AnchorType anchorType) =>
			AnchorCalculatorHelper.IsReinforcementAnchor(anchorType)
				? codeReferenceProvider.GetConcrete(ReferenceConcrete.ReinforcementShearRes)
				: codeReferenceProvider.GetConcrete(ReferenceConcrete.DesignStrengthShear);

		public static string GetEuropeanTensionResistanceCodeReference(ICodeReferenceProvider codeReferenceProvider, AnchorType anchorType)
		{
			if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorType))
			{
				return codeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance);
			}

			return AnchorCalculatorHelper.IsReinforcementAnchor(anchorType)
				? codeReferenceProvider.GetConcrete(ReferenceConcrete.ReinforcementTensileRes)
				: codeReferenceProvider.GetConcrete(ReferenceConcrete.SteelAnchorTensileRes);
		}

		public static string GetEuropeanShearResistanceCodeReference(ICodeReferenceProvider codeReferenceProvider, AnchorType anchorType)
		{
			if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorType))
			{
				return codeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance);
			}

			return AnchorCalculatorHelper.IsReinforcementAnchor(anchorType)
				? codeReferenceProvider.GetConcrete(ReferenceConcrete.ReinforcementShearRes)
				: codeReferenceProvider.GetConcrete(ReferenceConcrete.DesignStrengthShear);
		}

		public static string GetEuropeanUtilizationTensionShearCodeReference(ICodeReferenceProvider codeReferenceProvider, AnchorType anchorType) =>
			AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorType)
				? codeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance)
				: codeReferenceProvider.GetConcrete(ReferenceConcrete.InteractionTensionShearSteel);

		public static HeaderSymbol GetEuropeanTensionResistanceSymbol(AnchorType anchorType) =>
			AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorType) || AnchorCalculatorHelper.IsReinforcementAnchor(anchorType)
				? new HeaderSymbol("F", "t,Rd")
				: new HeaderSymbol("N", "Rd,s");

		public static HeaderSymbol GetEuropeanShearResistanceSymbol(AnchorType anchorType)
		{
			if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(anchorType))
			{
				return new HeaderSymbol("F", "vb,Rd");
			}

			return AnchorCalculatorHelper.IsReinforcementAnchor(anchorType) ? new HeaderSymbol("F", "s,Rd") : new HeaderSymbol("V", "Rd,s");
		}
	}
}
