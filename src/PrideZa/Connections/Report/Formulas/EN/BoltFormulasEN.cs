/*
 * Builds the English bolt-check section of a connection report as HTML with KaTeX formulas from
 * one BoltCheckResData result. GetFormulas rejects any other result type, then appends blocks in a
 * fixed order: thin-plate validity warnings, then tension, punching and shear (fire or ambient
 * variants), then bearing, the three utilisation checks, optional detailing notes, and finally
 * failing info placed ahead of everything. Each block builder creates its own FormulasBlock and
 * picks the relation symbol from the stored values. It adds a header with a code reference, the
 * main equation, a "Where" heading and explanation rows, then returns the block's string. The
 * three providers given to the constructor supply every localized label. Fire blocks share
 * GetAdaptingFactorForFire to split each stored governing resistance back into its ambient and
 * fire values.
 */
using ConModeler.ConnectionPlugIn;
using System;
using System.Collections.Generic;
using System.Text;
using CI;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.EN
{
    /// <summary>
    /// BoltFormulasEN
    /// </summary>
    public class BoltFormulasEN : FormulasGenerator
    {
        /// <summary>
        /// Source of explanation texts such as "Where", "PlateThicknessForPunching",
        /// "BearingPlateFu", "Beta_p_EN" and the thin-plate warning phrases. GetFormulas passes it
        /// as the explanationsResourceProvider argument to most block builders, so instance methods
        /// see it both as this field and as a parameter.
        /// </summary>
        private IExplanationsResourceProvider provider;

        /// <summary>
        /// Source of check headers (TensionCheck, PunchCheck, ShearCheck, BearCheck), utilisation
        /// headers, symbol descriptions and safety-factor explanations. The instance builders read
        /// it directly. The static builders receive it as checkResultDetailsResourceProvider,
        /// because GetFormulas passes provider2 in that position.
        /// </summary>
        private ICheckResultDetailsResourceProvider provider2;

        /// <summary>
        /// Read only by GetFormulas, which hands it to GetFailingInfo to obtain the
        /// bolts-in-bending warning text.
        /// </summary>
        private IConnectionChecksResourceProvider provider3;

        /// <summary>
        /// BoltFormulasEN
        /// </summary>
        public BoltFormulasEN(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
        {
            // The providers are stored without null checks. A null provider shows up only later,
            // as a NullReferenceException when a block builder calls GetString on it.
            provider = explanationsResourceProvider;
            provider2 = checkResultDetailsResourceProvider;
            provider3 = connectionChecksResourceProvider;
        }

        /// <summary>
        /// Static so that the public BoltTensileResistanceFormula wrapper can call it without an
        /// instance. It takes all formatting, units and code references from f rather than from
        /// inherited members, so a caller's own formatter decides how numbers and units print.
        /// Output: a header, one equation comparing F_t,Rd with F_t,Ed, then rows for k_2, f_ub,
        /// A_s and the safety factor.
        /// </summary>
        private static string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // The relation sign is chosen from the stored values so the printed comparison always
            // matches the numbers; equality counts as passing.
            string symbol = ((ctx.BoltTensionResistance >= ctx.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            // A new block per call keeps this check's header, equation and explanation rows
            // separate from other checks. Its markup is read only once, by GetFormulasBlock at the
            // end.
            FormulasBlock formulasBlock = new FormulasBlock();
            // The header cites the ambient bolt-resistance clause. The fire variant below cites
            // BoltsResistanceFire instead, so the two cannot share this header call.
            formulasBlock.NewHeader(checkResultDetailsResourceProvider.GetString("TensionCheck"), f.CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance));
            // Horizontal tying swaps gamma_M2 for gamma_Mu in both the formula symbol and its
            // explanation, while the printed value is still Gamma_M2_EN.
            string safetyFactorString = GetSafetyFactorString(ctx.IsHorizontalTying);
            string safetyFactorExplanationString = GetSafetyFactorExplanationString(ctx.IsHorizontalTying, checkResultDetailsResourceProvider);
            // NewEquation receives, in order: the left side with the LaTeX formula, the formatted
            // resistance with the force unit, the relation symbol, the right-hand label, and the
            // acting force with its unit. Both forces go through ceForce, so they appear in the
            // report's chosen force unit.
            formulasBlock.NewEquation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ " + safetyFactorString + "} = ", f.ToStr(ctx.BoltTensionResistance, ConverterType.ceForce), f.ForceUnitStr, symbol, "F_{t,Ed} = ", f.ToStr(ctx.BoltTensionForce, ConverterType.ceForce), f.ForceUnitStr);
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // Dimensionless factors are formatted with ceP300 and pass null as the unit, so no
            // unit text follows the value. The same pattern is used for every factor row in this
            // class.
            formulasBlock.AddNewExplanation("k_2 = ", f.ToStr(ctx.K2_EN, ConverterType.ceP300), null, checkResultDetailsResourceProvider.GetString("Factor"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_{ub} = ", f.ToStr(ctx.ConnectorFu, ConverterType.ceStress), f.StressUnitStr, checkResultDetailsResourceProvider.GetString("f_ub"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("A_s = ", f.ToStr(ctx.ConnectorTensileArea, ConverterType.ceArea), f.AreaUnitStr, checkResultDetailsResourceProvider.GetString("A"), false, blankLineAfter: false);
            // The row label reuses safetyFactorString, so the symbol in this row always matches
            // the denominator of the equation above.
            formulasBlock.AddNewExplanation(safetyFactorString + " = ", f.ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, safetyFactorExplanationString, false, blankLineAfter: false);
            // GetExplanations follows the last AddNewExplanation and comes before the closing
            // blank line. Every block builder in this class ends with this same add,
            // GetExplanations, NewBlankLine, GetFormulasBlock order.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Instance fire variant of the tension block, using inherited ToStr, unit strings and
        /// CodeReferenceProvider instead of an IFormulaStringUtil argument. It always labels the
        /// safety factor gamma_M2 and never switches to gamma_Mu for horizontal tying.
        /// </summary>
        private string GetBoltTensileResistanceFireFormula(BoltCheckResData ctx)
        {
            // The comparison uses the stored governing resistance, which is the value shown as
            // min{F_t,Rd, F_t,t,Rd} in the equation below.
            string symbol = ((ctx.BoltTensionResistance >= ctx.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(provider2.GetString("TensionCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistanceFire));
            // Only the governing minimum appears in the equation; both components are listed
            // separately in the explanation rows further down.
            formulasBlock.NewEquation("\\mathrm{min \\{F_{t,Rd}, F_{t,t,Rd}\\}} = ", ToStr(ctx.BoltTensionResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{t,Ed} = ", ToStr(ctx.BoltTensionForce, ConverterType.ceForce), ForceUnitStr);
            // Every fire block computes the factor from the same three ctx fields, so the ambient
            // and fire values reconstructed here agree with those printed by the utilisation
            // blocks.
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            // The stored resistance is the governing minimum of the ambient and fire values; the
            // ambient value is recovered by dividing by the factor f = kbTheta * gamma_M2 /
            // gamma_M,fi when f <= 1, because then the fire value governs. Example: stored 50 kN,
            // f = 0.5 gives F_t,Rd = 100 kN.
            double tensionResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltTensionResistance / adaptingFactorForFire) : ctx.BoltTensionResistance);
            // When f > 1 the ambient value governs and is the stored value, so the fire value is
            // reconstructed by multiplying. Example: stored 80 kN, f = 1.25 gives F_t,t,Rd = 100
            // kN.
            double tensionResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltTensionResistance : (ctx.BoltTensionResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(provider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // This row prints the reconstructed ambient value, not ctx.BoltTensionResistance. It
            // is therefore greater than or equal to the equation's governing value whenever the
            // fire value governs.
            formulasBlock.AddNewExplanation("F_{t,Rd} = \\frac{ k_2 \\space f_{ub}\\space A_s}{ \\gamma_{M2}} = ", ToStr(tensionResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("TensionResistance"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("k_2 = ", ToStr(ctx.K2_EN, ConverterType.ceP300), null, provider2.GetString("Factor"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_{ub} = ", ToStr(ctx.ConnectorFu, ConverterType.ceStress), StressUnitStr, provider2.GetString("f_ub"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("A_s = ", ToStr(ctx.ConnectorTensileArea, ConverterType.ceArea), AreaUnitStr, provider2.GetString("A"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, provider2.GetString("SafetyFactor"), false, blankLineAfter: false);
            // For positive stored values, the smaller of the two printed resistances (this row and
            // F_t,Rd above) always equals the stored governing value. The other one is derived
            // through the adapting factor.
            formulasBlock.AddNewExplanation("F_{t,t,Rd} = F_{t,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", ToStr(tensionResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("TensionResistanceFire"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("k_{b \\theta} = ", ToStr(ctx.kbTheta, ConverterType.ceP300), null, provider2.GetString("kbTheta"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.ceP300), null, provider2.GetString("SafetyFactorFire"), false, blankLineAfter: false);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Static punching-shear block, mirroring the tension block in its use of f for formatting
        /// and code references. It compares B_p,Rd with the bolt tension force and applies the same
        /// horizontal-tying switch for the safety factor.
        /// </summary>
        private static string GetBoltPunchingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil f, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // Punching is checked against the same tension force F_t,Ed as the tensile check, so
            // both blocks compare against BoltTensionForce.
            string symbol = ((ctx.BoltPunchingResistance >= ctx.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            // Header and reference clause match the tension block; only the PunchCheck title
            // differs.
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(checkResultDetailsResourceProvider.GetString("PunchCheck"), f.CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance));
            string safetyFactorString = GetSafetyFactorString(ctx.IsHorizontalTying);
            string safetyFactorExplanationString = GetSafetyFactorExplanationString(ctx.IsHorizontalTying, checkResultDetailsResourceProvider);
            // 0.6 is printed through ToStr with addZeroIntegerPart so it follows the report's
            // decimal formatting instead of a hard-coded "0.6".
            formulasBlock.NewEquation("B_{p,Rd} = \\frac{" + f.ToStr(0.6, true) + "\\space \\pi \\space d_m \\space t_p \\space f_u \\space}{ " + safetyFactorString + "} = ", f.ToStr(ctx.BoltPunchingResistance, ConverterType.ceForce), f.ForceUnitStr, symbol, "F_{t,Ed} = ", f.ToStr(ctx.BoltTensionForce, ConverterType.ceForce), f.ForceUnitStr);
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // d_m is a head or nut dimension, but it is formatted with ceThickness, so it uses the
            // same small-length unit as plate thickness and bolt diameter.
            formulasBlock.AddNewExplanation("d_m = ", f.ToStr(ctx.BoltHeadOrNutDimension, ConverterType.ceThickness), f.ThicknessUnitStr, checkResultDetailsResourceProvider.GetString("d_m"), false, blankLineAfter: false);
            // This description comes from explanationsResourceProvider, while the neighbouring
            // rows use checkResultDetailsResourceProvider. The two providers carry different key
            // sets.
            formulasBlock.AddNewExplanation("t_p = ", f.ToStr(ctx.PlateThicknessForPunching, ConverterType.ceThickness), f.ThicknessUnitStr, explanationsResourceProvider.GetString("PlateThicknessForPunching"), false, blankLineAfter: false);
            // The f_u shown here is PlateFuForPunching. It is a separate field from
            // BearingPlateFu, so punching and bearing can refer to different plates.
            formulasBlock.AddNewExplanation("f_u = ", f.ToStr(ctx.PlateFuForPunching, ConverterType.ceStress), f.StressUnitStr, checkResultDetailsResourceProvider.GetString("f_u"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation(safetyFactorString + " = ", f.ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, safetyFactorExplanationString, false, blankLineAfter: false);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Fire variant of the punching block. The explanationsResourceProvider parameter supplies
        /// "Where" and the plate-thickness label, while the header and the remaining labels come
        /// from the provider2 field.
        /// </summary>
        private string GetBoltPunchingResistanceFireFormula(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // As in the ambient punching block, the governing punching resistance is compared with
            // the tension force F_t,Ed.
            string symbol = ((ctx.BoltPunchingResistance >= ctx.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(provider2.GetString("PunchCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistanceFire));
            formulasBlock.NewEquation("\\mathrm{min \\{B_{p,Rd}, B_{t,p,Rd}\\}} = ", ToStr(ctx.BoltPunchingResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{t,Ed} = ", ToStr(ctx.BoltTensionForce, ConverterType.ceForce), ForceUnitStr);
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            // Same split as in the tension fire block. Example: stored 40 kN with factor 0.8 gives
            // B_p,Rd = 50 kN and B_t,p,Rd = 40 kN.
            double punchingResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltPunchingResistance / adaptingFactorForFire) : ctx.BoltPunchingResistance);
            double punchingResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltPunchingResistance : (ctx.BoltPunchingResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // The row repeats the full ambient formula, with its 0.6 coefficient formatted by
            // ToStr, next to the reconstructed ambient value.
            formulasBlock.AddNewExplanation("B_{p,Rd} = \\frac{" + ToStr(0.6, true) + "\\space \\pi \\space d_m \\space t_p \\space f_u \\space}{ \\gamma_{M2}} = ", ToStr(punchingResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("PunchResistance"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("d_m = ", ToStr(ctx.BoltHeadOrNutDimension, ConverterType.ceThickness), ThicknessUnitStr, provider2.GetString("d_m"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("t_p = ", ToStr(ctx.PlateThicknessForPunching, ConverterType.ceThickness), ThicknessUnitStr, explanationsResourceProvider.GetString("PlateThicknessForPunching"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_u = ", ToStr(ctx.PlateFuForPunching, ConverterType.ceStress), StressUnitStr, provider2.GetString("f_u"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, provider2.GetString("SafetyFactor"), false, blankLineAfter: false);
            // B_t,p,Rd is shown as B_p,Rd scaled by the fire factors, which is exactly the
            // relation GetAdaptingFactorForFire encodes.
            formulasBlock.AddNewExplanation("B_{t,p,Rd} = B_{p,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", ToStr(punchingResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("PunchResistanceFire"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("k_{b \\theta} = ", ToStr(ctx.kbTheta, ConverterType.ceP300), null, provider2.GetString("kbTheta"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.ceP300), null, provider2.GetString("SafetyFactorFire"), false, blankLineAfter: false);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Ambient shear block; GetFormulas calls it only when FireDesign is false. Labels come
        /// from provider2 and the explanationsResourceProvider parameter.
        /// </summary>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // Shear compares BoltShearResistance against BoltShearForce, a different force pair
            // from the tension and punching blocks.
            string symbol = ((ctx.BoltShearResistance >= ctx.BoltShearForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(provider2.GetString("ShearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance));
            string safetyFactorString = GetSafetyFactorString(ctx.IsHorizontalTying);
            string safetyFactorExplanationString = GetSafetyFactorExplanationString(ctx.IsHorizontalTying, provider2);
            // beta_p and alpha_v appear as symbols in the fraction; their values come from
            // Beta_p_EN and Alpha_v_EN in the rows below.
            formulasBlock.NewEquation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} A}{ " + safetyFactorString + "} =", ToStr(ctx.BoltShearResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{v,Ed} = ", ToStr(ctx.BoltShearForce, ConverterType.ceForce), ForceUnitStr);
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            formulasBlock.AddNewExplanation("\\beta_p = ", ToStr(ctx.Beta_p_EN, ConverterType.ceP300), null, explanationsResourceProvider.GetString("Beta_p_EN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\alpha_v = ", ToStr(ctx.Alpha_v_EN, ConverterType.ceP300), null, explanationsResourceProvider.GetString("Alpha_v_EN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_{ub} = ", ToStr(ctx.ConnectorFu, ConverterType.ceStress), StressUnitStr, provider2.GetString("f_ub"), false, blankLineAfter: false);
            // The value is always ConnectorShearArea. Only the description changes:
            // ShearPlaneThread true selects the "A" text and false selects the "Ag" text.
            formulasBlock.AddNewExplanation("A = ", ToStr(ctx.ConnectorShearArea, ConverterType.ceArea), AreaUnitStr, ctx.ShearPlaneThread ? provider2.GetString("A") : provider2.GetString("Ag"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation(safetyFactorString + " = ", ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, safetyFactorExplanationString, false, blankLineAfter: false);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Fire shear block, built from the same three-part layout as the other fire blocks: the
        /// governing minimum in the equation, the ambient formula rows, then the fire value with
        /// kbTheta and gamma_M,fi.
        /// </summary>
        private string GetBoltShearResistanceFireFormula(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            string symbol = ((ctx.BoltShearResistance >= ctx.BoltShearForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(provider2.GetString("ShearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistanceFire));
            formulasBlock.NewEquation("\\mathrm{min \\{F_{v,Rd}, F_{t,v,Rd}\\}} = ", ToStr(ctx.BoltShearResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{v,Ed} = ", ToStr(ctx.BoltShearForce, ConverterType.ceForce), ForceUnitStr);
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            // Example: stored 60 kN with factor 1.2 gives F_v,Rd = 60 kN, taken unchanged, and
            // F_t,v,Rd = 72 kN.
            double shearResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltShearResistance / adaptingFactorForFire) : ctx.BoltShearResistance);
            double shearResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltShearResistance : (ctx.BoltShearResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            formulasBlock.AddNewExplanation("F_{v,Rd} = \\frac{ \\beta_p \\space \\space \\alpha_v f_{ub} A}{ \\gamma_{M2}} = ", ToStr(shearResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistance"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\beta_p = ", ToStr(ctx.Beta_p_EN, ConverterType.ceP300), null, explanationsResourceProvider.GetString("Beta_p_EN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\alpha_v = ", ToStr(ctx.Alpha_v_EN, ConverterType.ceP300), null, explanationsResourceProvider.GetString("Alpha_v_EN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_{ub} = ", ToStr(ctx.ConnectorFu, ConverterType.ceStress), StressUnitStr, provider2.GetString("f_ub"), false, blankLineAfter: false);
            // As in the ambient shear block, ShearPlaneThread picks the area description while the
            // value stays ConnectorShearArea.
            formulasBlock.AddNewExplanation("A = ", ToStr(ctx.ConnectorShearArea, ConverterType.ceArea), AreaUnitStr, ctx.ShearPlaneThread ? provider2.GetString("A") : provider2.GetString("Ag"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, provider2.GetString("SafetyFactor"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("F_{t,v,Rd} = F_{v,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", ToStr(shearResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistanceFire"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("k_{b \\theta} = ", ToStr(ctx.kbTheta, ConverterType.ceP300), null, provider2.GetString("kbTheta"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.ceP300), null, provider2.GetString("SafetyFactorFire"), false, blankLineAfter: false);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// A single method serves both ambient and fire bearing, branching on FireDesign, thin
        /// plate and slotted hole. The header is chosen in the order fire, then thin plate, then
        /// normal. The equation is chosen in the order slotted, then fire, then thin plate, then
        /// normal.
        /// </summary>
        private string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // The comparison uses BoltBearingResistance against BoltBearingForce, whichever
            // equation form is printed below.
            string symbol = ((ctx.BoltBearingResistance >= ctx.BoltBearingForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            // Bearing plates thinner than 0.003 (3 mm when lengths are in metres) use the
            // thin-plate bearing formula with k_t instead of k_1; this flag selects both the code
            // reference and the printed terms below.
            bool isThinPlate = ctx.BearingPlateThickness < 0.003;
            // The fire reference wins over the thin-plate reference. For example, a 2 mm plate
            // under fire design gets the BoltsResistanceFire clause, not BoltsBearingThinPlates.
            if (ctx.FireDesign)
            {
                formulasBlock.NewHeader(provider2.GetString("BearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistanceFire));
            }
            else if (isThinPlate)
            {
                formulasBlock.NewHeader(provider2.GetString("BearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsBearingThinPlates));
            }
            else
            {
                formulasBlock.NewHeader(provider2.GetString("BearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance));
            }
            // The horizontal-tying switch applies in every bearing branch, including fire, unlike
            // the dedicated fire blocks, which always print gamma_M2.
            string safetyFactorString = GetSafetyFactorString(ctx.IsHorizontalTying);
            string safetyFactorExplanationString = GetSafetyFactorExplanationString(ctx.IsHorizontalTying, provider2);
            // Slotted holes take precedence over fire design and thin plates: their equation
            // carries the 0.6 reduction and is printed even when FireDesign is set, so the
            // min{...} fire form is not shown in that case.
            if (ctx.IsHoleInDecisivePlateSlotted)
            {
                formulasBlock.NewEquation("F_{b,Rd} = \\frac{ " + ToStr(0.6, true) + "\\space k_1 \\space \\alpha_b \\space f_u \\space dt}{ " + safetyFactorString + "} =", ToStr(ctx.BoltBearingResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{b,Ed} = ", ToStr(ctx.BoltBearingForce, ConverterType.ceForce), ForceUnitStr);
            }
            else if (ctx.FireDesign)
            {
                // In fire design without a slotted hole, only the governing minimum is printed
                // here. The explicit ambient formula is added as an explanation row further down.
                formulasBlock.NewEquation("\\mathrm{min \\{F_{b,Rd}, F_{t,b,Rd}\\}} = ", ToStr(ctx.BoltBearingResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{b,Ed} = ", ToStr(ctx.BoltBearingForce, ConverterType.ceForce), ForceUnitStr);
            }
            else if (isThinPlate)
            {
                // The thin-plate form uses a 2.5 coefficient with alpha_b and k_t, and writes d
                // and t as separate factors.
                formulasBlock.NewEquation("F_{b,Rd} = \\frac{ " + ToStr(2.5, true) + "\\space \\alpha_b \\space k_t \\space f_u \\space d \\space t}{ " + safetyFactorString + "} = ", ToStr(ctx.BoltBearingResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{b,Ed} = ", ToStr(ctx.BoltBearingForce, ConverterType.ceForce), ForceUnitStr);
            }
            else
            {
                // The normal form uses k_1 and alpha_b; dt is written as one term in the printed
                // LaTeX.
                formulasBlock.NewEquation("F_{b,Rd} = \\frac{ k_1 \\space \\alpha_b \\space f_u \\space dt}{ " + safetyFactorString + "} = ", ToStr(ctx.BoltBearingResistance, ConverterType.ceForce), ForceUnitStr, symbol, "F_{b,Ed} = ", ToStr(ctx.BoltBearingForce, ConverterType.ceForce), ForceUnitStr);
            }
            // Computed in every case, but the split values are only printed when FireDesign is
            // set; for ambient design the stored resistance is shown as is.
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            // Example: stored 30 kN with factor 0.6 gives F_b,Rd = 50 kN and F_t,b,Rd = 30 kN.
            // These values reach the report only in the fire branches below.
            double bearingResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltBearingResistance / adaptingFactorForFire) : ctx.BoltBearingResistance);
            double bearingResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltBearingResistance : (ctx.BoltBearingResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // The thin-plate branch explains k_t and the normal branch explains k_1, matching the
            // coefficient used in the equation above; e_2 and p_2 are still listed in both.
            if (isThinPlate)
            {
                // Only in fire design is the ambient F_b,Rd formula shown as a row, because only
                // then does the main equation show the min{...} form instead of the formula
                // itself.
                if (ctx.FireDesign)
                {
                    formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{ " + ToStr(2.5, true) + "\\space \\alpha_b \\space k_t \\space f_u \\space d \\space t}{ \\gamma_{M2}} = ", ToStr(bearingResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistance"), false, blankLineAfter: false);
                }
                // The k_t value comes from ctx.Kt_EN. The min(...) expression is fixed text and is
                // not evaluated here.
                formulasBlock.AddNewExplanation("k_t = \\text{min}( \\frac{0.8 t + 1.5}{2.5}, 1.0) =", ToStr(ctx.Kt_EN, ConverterType.ceP300), null, provider2.GetString("k_t"), false, blankLineAfter: false);
            }
            else
            {
                if (ctx.FireDesign)
                {
                    formulasBlock.AddNewExplanation("F_{b,Rd} = \\frac{ k_1 \\space \\alpha_b \\space f_u \\space dt}{ \\gamma_{M2}} = ", ToStr(bearingResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistance"), false, blankLineAfter: false);
                }
                // The k_1 value comes from ctx.K1_EN. The expression text names e_2, p_2 and d_0,
                // whose values are listed in the rows below.
                formulasBlock.AddNewExplanation("k_1 = \\text{min}(2.8 \\dfrac{e_2}{d_0} - 1.7, 1.4 \\dfrac{p_2}{d_0} - 1.7, 2.5) =", ToStr(ctx.K1_EN, ConverterType.ceP300), null, provider2.GetString("k_1"), false, blankLineAfter: false);
            }
            // alpha_b is listed in every branch, with its value from ctx.Alpha_b_EN. Its
            // expression refers to e_1, p_1, f_ub and f_u, which follow as separate rows.
            formulasBlock.AddNewExplanation("\\alpha_b = \\text{min}(\\dfrac{e_1}{3 d_0}, \\dfrac{p_1}{3 d_0} - \\dfrac{1}{4}, \\dfrac{f_{ub}}{f_u}, 1) = ", ToStr(ctx.Alpha_b_EN, ConverterType.ceP300), null, provider2.GetString("bearingFactorAlphaB"), false, blankLineAfter: false);
            // Edge distances and spacings use ceLengthInMM with LengthUnitStr, while d_0, d and t
            // use ceThickness with ThicknessUnitStr. The two groups can therefore print in
            // different units.
            formulasBlock.AddNewExplanation("e_2 = ", ToStr(ctx.Distance_e2_EN, ConverterType.ceLengthInMM), LengthUnitStr, provider2.GetString("e2bearingEN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("p_2 = ", ToStr(ctx.Spacing_p2_EN, ConverterType.ceLengthInMM), LengthUnitStr, provider2.GetString("p2bearingEN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("d_0 = ", ToStr(ctx.BoreHoleDiameter, ConverterType.ceThickness), ThicknessUnitStr, provider2.GetString("d0"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("e_1 = ", ToStr(ctx.Distance_e1_EN, ConverterType.ceLengthInMM), LengthUnitStr, provider2.GetString("e1bearingEN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("p_1 = ", ToStr(ctx.Spacing_p1_EN, ConverterType.ceLengthInMM), LengthUnitStr, provider2.GetString("p1bearingEN"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("f_{ub} = ", ToStr(ctx.ConnectorFu, ConverterType.ceStress), StressUnitStr, provider2.GetString("f_ub"), false, blankLineAfter: false);
            // The bearing f_u is BearingPlateFu, the strength of the decisive bearing plate, and
            // its label comes from explanationsResourceProvider.
            formulasBlock.AddNewExplanation("f_u = ", ToStr(ctx.BearingPlateFu, ConverterType.ceStress), StressUnitStr, explanationsResourceProvider.GetString("BearingPlateFu"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.ceThickness), ThicknessUnitStr, provider2.GetString("bolt_diam"), false, blankLineAfter: false);
            // This t is the same BearingPlateThickness that was compared against 0.003 to set
            // isThinPlate.
            formulasBlock.AddNewExplanation("t = ", ToStr(ctx.BearingPlateThickness, ConverterType.ceThickness), ThicknessUnitStr, provider2.GetString("PlateTh"), false, blankLineAfter: false);
            formulasBlock.AddNewExplanation(safetyFactorString + " = ", ToStr(ctx.Gamma_M2_EN, ConverterType.ceP300), null, safetyFactorExplanationString, false, blankLineAfter: false);
            // The fire variant F_t,b,Rd and its factors are appended only for fire design, after
            // the ambient terms, so the listing reads ambient first then fire.
            if (ctx.FireDesign)
            {
                // The fire value printed here is the reconstructed one, so for positive values the
                // smaller of F_b,Rd and F_t,b,Rd equals the governing value in the main equation.
                formulasBlock.AddNewExplanation("F_{t,b,Rd} = F_{b,Rd} \\space k_{b \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", ToStr(bearingResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistanceFire"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("k_{b \\theta} = ", ToStr(ctx.kbTheta, ConverterType.ceP300), null, provider2.GetString("kbTheta"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.ceP300), null, provider2.GetString("SafetyFactorFire"), false, blankLineAfter: false);
            }
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Produces an empty block when no thin plate is present or every criterion holds, so the
        /// report gets no warning heading in that case.
        /// </summary>
        private string GetThinPlatesRangeOfValidityWarnings(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // Built even when nothing is reported; GetFormulas adds the returned string
            // unconditionally.
            FormulasBlock formulasBlock = new FormulasBlock();
            IList<string> invalidCriteriaForThinPlates = new List<string>();
            // Criteria are collected only when a thin plate is among the connected plates; the
            // bolt diameter and f_ub limits added by GetInvalidCriteriaForThinPlates are therefore
            // reported only then.
            if (ctx.IsAnyThinPlateInConnectedPlates)
            {
                invalidCriteriaForThinPlates.AddRange(GetInvalidCriteriaForThinPlates(ctx, explanationsResourceProvider));
            }
            // Text and list are written only when at least one criterion failed, whether from a
            // plate or from the bolt diameter or f_ub limits.
            if (invalidCriteriaForThinPlates.Count != 0)
            {
                // The introductory explanation text appears once, before the list of failed
                // criteria.
                formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("EcenBearingDistancesInfo"));
                foreach (string item in invalidCriteriaForThinPlates)
                {
                    // LiWrapper turns each criterion line into a list item before it is added as
                    // plain HTML.
                    string rawElement = FormulasBlock.LiWrapper(item);
                    // Each entry is wrapped as a list item and grouped in a "ul" element without
                    // blank lines between items.
                    formulasBlock.NewPlainHtml(rawElement, addBlankLine: false, EquationPart.plainLatex, "ul");
                }
                // One blank line after the whole list, not after each item.
                formulasBlock.NewBlankLine();
            }
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Static utilisation block for tension, called through the public UnityCheckTension
        /// wrapper and from GetFormulas with this instance as f. It prints UnityCheckTension
        /// against 1.0 and lists the force and resistances that form the ratio.
        /// </summary>
        private static string GetUnityCheckTension(BoltCheckResData ctx, IFormulaStringUtil f, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // Unity checks pass at exactly 1.0, so <= is shown for the boundary value.
            string symbol = ((ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
            FormulasBlock formulasBlock = new FormulasBlock();
            // Unlike the resistance blocks, the utilisation header carries no code reference.
            formulasBlock.NewHeader(checkResultDetailsResourceProvider.GetString("UtilTension"));
            if (ctx.FireDesign)
            {
                // In fire design the denominator lists all four resistances; the ambient and fire
                // pairs below are derived from the stored governing values via the adapting
                // factor.
                formulasBlock.NewEquation("\\frac{F_{t,Ed}}{\\min(F_{t,Rd};\\space F_{t,t,Rd};\\space B_{p,Rd};\\space B_{t,p,Rd})} = ", f.ToStr(ctx.UnityCheckTension, ConverterType.ceP300), null, symbol, null, f.ToStr(1.0, true));
            }
            else
            {
                // The ambient denominator is the minimum of the tension and punching resistances,
                // both compared with the same F_t,Ed.
                formulasBlock.NewEquation("\\frac{F_{t,Ed}}{\\min(F_{t,Rd};\\space B_{p,Rd})} = ", f.ToStr(ctx.UnityCheckTension, ConverterType.ceP300), null, symbol, null, f.ToStr(1.0, true));
            }
            // Tension and punching each get their own ambient/fire pair; the same factor applies
            // to both because it depends only on kbTheta and the safety factors.
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            // Example with factor 0.8: stored tension 40 kN prints F_t,Rd = 50 kN and F_t,t,Rd =
            // 40 kN. These derived values are used only in the fire branch.
            double tensionResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltTensionResistance / adaptingFactorForFire) : ctx.BoltTensionResistance);
            double tensionResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltTensionResistance : (ctx.BoltTensionResistance * adaptingFactorForFire));
            double punchingResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltPunchingResistance / adaptingFactorForFire) : ctx.BoltPunchingResistance);
            double punchingResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltPunchingResistance : (ctx.BoltPunchingResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // The acting tension force is listed once, first, whichever design mode is active.
            formulasBlock.AddNewExplanation("F_{t,Ed} =", f.ToStr(ctx.BoltTensionForce, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("BoltTensionForce"), false, blankLineAfter: false);
            if (ctx.FireDesign)
            {
                // In fire design all four resistances are listed: two reconstructed ambient values
                // and two fire values. Their minimum matches the denominator in the equation.
                formulasBlock.AddNewExplanation("F_{t,Rd} =", f.ToStr(tensionResistance, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("TensionResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("F_{t,t,Rd} =", f.ToStr(tensionResistanceFire, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("TensionResistanceFire"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("B_{p,Rd} =", f.ToStr(punchingResistance, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("PunchResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("B_{t,p,Rd} =", f.ToStr(punchingResistanceFire, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("PunchResistanceFire"), false, blankLineAfter: false);
            }
            else
            {
                // In ambient design the stored resistances are printed directly, with no adapting
                // factor applied.
                formulasBlock.AddNewExplanation("F_{t,Rd} =", f.ToStr(ctx.BoltTensionResistance, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("TensionResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("B_{p,Rd} =", f.ToStr(ctx.BoltPunchingResistance, ConverterType.ceForce), f.ForceUnitStr, checkResultDetailsResourceProvider.GetString("PunchResistance"), false, blankLineAfter: false);
            }
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Utilisation block for shear and bearing together. The ambient form shows two plain
        /// ratios. The fire form divides each force by the minimum of its ambient and fire
        /// resistances.
        /// </summary>
        private string GetUnityCheckShear(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // Shear utilisation reports the larger of the shear and bearing ratios, held in
            // UnityCheckShearMax.
            string symbol = ((ctx.UnityCheckShearMax <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
            FormulasBlock formulasBlock = new FormulasBlock();
            // As with tension utilisation, the header carries no code reference.
            formulasBlock.NewHeader(provider2.GetString("UtilShear"));
            if (ctx.FireDesign)
            {
                formulasBlock.NewEquation("\\max( \\frac{F_{v,Ed}}{\\min( F_{v,Rd};F_{t,v,Rd} )} ; \\frac{F_{b,Ed}}{\\min( F_{b,Rd};F_{t,b,Rd} )} ) = ", ToStr(ctx.UnityCheckShearMax, ConverterType.ceP300), null, symbol, null, ToStr(1.0, true));
            }
            else
            {
                formulasBlock.NewEquation("\\max( \\frac{F_{v,Ed}}{F_{v,Rd}} ; \\frac{F_{b,Ed}}{F_{b,Rd}} ) = ", ToStr(ctx.UnityCheckShearMax, ConverterType.ceP300), null, symbol, null, ToStr(1.0, true));
            }
            // Shear and bearing use the same factor, so both ambient/fire pairs are split
            // consistently with the dedicated shear and bearing blocks.
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            double shearResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltShearResistance / adaptingFactorForFire) : ctx.BoltShearResistance);
            double shearResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltShearResistance : (ctx.BoltShearResistance * adaptingFactorForFire));
            double bearingResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltBearingResistance / adaptingFactorForFire) : ctx.BoltBearingResistance);
            double bearingResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltBearingResistance : (ctx.BoltBearingResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // Rows follow the order of the equation: shear force and its resistances first, then
            // bearing force and its resistances.
            formulasBlock.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.BoltShearForce, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BoltShearForce"), false, blankLineAfter: false);
            if (ctx.FireDesign)
            {
                formulasBlock.AddNewExplanation("F_{v,Rd} =", ToStr(shearResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("F_{t,v,Rd} =", ToStr(shearResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistanceFire"), false, blankLineAfter: false);
            }
            else
            {
                // In ambient design the stored shear resistance is printed as is.
                formulasBlock.AddNewExplanation("F_{v,Rd} =", ToStr(ctx.BoltShearResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistance"), false, blankLineAfter: false);
            }
            formulasBlock.AddNewExplanation("F_{b,Ed} =", ToStr(ctx.BoltBearingForce, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BoltBearingForce"), false, blankLineAfter: false);
            if (ctx.FireDesign)
            {
                formulasBlock.AddNewExplanation("F_{b,Rd} =", ToStr(bearingResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("F_{t,b,Rd} =", ToStr(bearingResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistanceFire"), false, blankLineAfter: false);
            }
            else
            {
                // In ambient design the stored bearing resistance is printed as is.
                formulasBlock.AddNewExplanation("F_{b,Rd} =", ToStr(ctx.BoltBearingResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BearResistance"), false, blankLineAfter: false);
            }
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Utilisation block for combined shear and tension: the shear ratio plus the tension force
        /// over 1.4 times the tension resistance, compared with 1.0. In fire design each resistance
        /// becomes the minimum of its ambient and fire values.
        /// </summary>
        private string GetUnityCheckInteractionTensionShear(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // The symbol reflects the stored InteractionTensionShear value. The sum shown in the
            // equation is not recomputed here.
            string symbol = ((ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
            FormulasBlock formulasBlock = new FormulasBlock();
            // Unlike the other two utilisation headers, this one cites the bolt-resistance clause,
            // and it cites the same clause in fire design as well.
            formulasBlock.NewHeader(provider2.GetString("UtilTensionShear"), CodeReferenceProvider.GetSteel(ReferenceSteel.BoltsResistance));
            if (ctx.FireDesign)
            {
                // The 1.4 in the tension term is written with double.ToString(), so its decimal
                // separator follows the current culture rather than the report formatting used
                // elsewhere.
                formulasBlock.NewEquation("\\frac{F_{v,Ed}} {\\mathrm{min \\{F_{v,Rd}, F_{t,v,Rd}\\}}} + \\frac{F_{t,Ed}}{" + 1.4.ToString() + " \\space {\\mathrm{min \\{F_{t,Rd}, F_{t,t,Rd}\\}}}\\space} = ", ToStr(ctx.InteractionTensionShear, ConverterType.ceP300), null, symbol, null, ToStr(1.0, true));
            }
            else
            {
                formulasBlock.NewEquation("\\frac{F_{v,Ed}}{F_{v,Rd}} + \\frac{F_{t,Ed}}{" + 1.4.ToString() + " \\space F_{t,Rd}\\space} = ", ToStr(ctx.InteractionTensionShear, ConverterType.ceP300), null, symbol, null, ToStr(1.0, true));
            }
            // The shear and tension pairs derived here are printed only in the fire branches
            // below.
            double adaptingFactorForFire = GetAdaptingFactorForFire(ctx.kbTheta, ctx.Gamma_M2_EN, ctx.GammaMfi);
            double shearResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltShearResistance / adaptingFactorForFire) : ctx.BoltShearResistance);
            double shearResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltShearResistance : (ctx.BoltShearResistance * adaptingFactorForFire));
            double tensionResistance = ((adaptingFactorForFire <= 1.0) ? (ctx.BoltTensionResistance / adaptingFactorForFire) : ctx.BoltTensionResistance);
            double tensionResistanceFire = ((adaptingFactorForFire <= 1.0) ? ctx.BoltTensionResistance : (ctx.BoltTensionResistance * adaptingFactorForFire));
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
            formulasBlock.NewBlankLine();
            // Rows follow the two terms of the interaction sum: the shear force and its
            // resistances, then the tension force and its resistances.
            formulasBlock.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.BoltShearForce, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BoltShearForce"), false, blankLineAfter: false);
            if (ctx.FireDesign)
            {
                formulasBlock.AddNewExplanation("F_{v,Rd} =", ToStr(shearResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("F_{t,v,Rd} =", ToStr(shearResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistanceFire"), false, blankLineAfter: false);
            }
            else
            {
                formulasBlock.AddNewExplanation("F_{v,Rd} =", ToStr(ctx.BoltShearResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("ShearResistance"), false, blankLineAfter: false);
            }
            // The tension force appears after the shear rows, matching the order of the two terms
            // in the sum.
            formulasBlock.AddNewExplanation("F_{t,Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.ceForce), ForceUnitStr, provider2.GetString("BoltTensionForce"), false, blankLineAfter: false);
            if (ctx.FireDesign)
            {
                formulasBlock.AddNewExplanation("F_{t,Rd} =", ToStr(tensionResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("TensionResistance"), false, blankLineAfter: false);
                formulasBlock.AddNewExplanation("F_{t,t,Rd} =", ToStr(tensionResistanceFire, ConverterType.ceForce), ForceUnitStr, provider2.GetString("TensionResistanceFire"), false, blankLineAfter: false);
            }
            else
            {
                formulasBlock.AddNewExplanation("F_{t,Rd} =", ToStr(ctx.BoltTensionResistance, ConverterType.ceForce), ForceUnitStr, provider2.GetString("TensionResistance"), false, blankLineAfter: false);
            }
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Ratio between the fire and ambient resistance of the same component: R_fire = R_ambient
        /// * kbTheta * gamma_M2 / gamma_M,fi. Example: kbTheta 0.5, gamma_M2 1.25, gamma_M,fi 1.0
        /// gives 0.625. A zero GammaMfi yields infinity or NaN, and a zero factor makes the
        /// divisions by it in the callers produce infinity or NaN.
        /// </summary>
        private static double GetAdaptingFactorForFire(double kbTheta, double Gamma_M2_EN, double GammaMfi)
        {
            return kbTheta * Gamma_M2_EN / GammaMfi;
        }

        private static string GetSafetyFactorString(bool isHorizontalTying)
        {
            // The returned LaTeX is both spliced into equation denominators and used as the
            // explanation-row label, so one call keeps the two consistent.
            return isHorizontalTying ? "\\gamma_{Mu}" : "\\gamma_{ M2}";
        }

        private static string GetSafetyFactorExplanationString(bool isHorizontalTying, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // The keys SafetyFactorHt and SafetyFactor select the description that matches the
            // symbol chosen by GetSafetyFactorString for the same flag.
            return isHorizontalTying ? checkResultDetailsResourceProvider.GetString("SafetyFactorHt") : checkResultDetailsResourceProvider.GetString("SafetyFactor");
        }

        /// <summary>
        /// BoltTensileResistanceFormula
        /// </summary>
        public static string BoltTensileResistanceFormula(BoltCheckResData results, IFormulaStringUtil formulasGenerator, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // A public static entry point for callers that have their own formatter and providers,
            // but no BoltFormulasEN instance.
            return GetBoltTensileResistanceFormula(results, formulasGenerator, explanationsResourceProvider, checkResultDetailsResourceProvider);
        }

        /// <summary>
        /// BoltPunchingResistanceFormula
        /// </summary>
        public static string BoltPunchingResistanceFormula(BoltCheckResData results, IFormulaStringUtil formulasGenerator, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // Delegates to the static punching builder without changing any argument.
            return GetBoltPunchingResistanceFormula(results, formulasGenerator, explanationsResourceProvider, checkResultDetailsResourceProvider);
        }

        /// <summary>
        /// UnityCheckTension
        /// </summary>
        public static string UnityCheckTension(BoltCheckResData results, IFormulaStringUtil formulasGenerator, IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            // Delegates to the static tension utilisation builder; the fire or ambient form still
            // depends on results.FireDesign.
            return GetUnityCheckTension(results, formulasGenerator, explanationsResourceProvider, checkResultDetailsResourceProvider);
        }

        /// <summary>
        /// Throws ArgumentException for any result type other than BoltCheckResData.
        /// </summary>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // The pattern match both tests the type and binds boltCheckResData. A null results
            // also fails the test and therefore raises the same ArgumentException.
            if (!(results is BoltCheckResData boltCheckResData))
            {
                throw new ArgumentException("Expected BoltCheckResData", "results");
            }
            // Every block string is added to this generator in call order, and GetHtmlContent at
            // the end joins them into the returned HTML.
            TexGenerator texGenerator = new TexGenerator();
            // Thin-plate warnings go first so they head the calculation output.
            texGenerator.AddCalculationDescription(GetThinPlatesRangeOfValidityWarnings(boltCheckResData, provider));
            // Fire design replaces the tension, punching and shear blocks; bearing has a single
            // method that branches on FireDesign itself.
            if (boltCheckResData.FireDesign)
            {
                // The fire tension builder reads all labels from the fields, so it takes only the
                // result.
                texGenerator.AddCalculationDescription(GetBoltTensileResistanceFireFormula(boltCheckResData));
                texGenerator.AddCalculationDescription(GetBoltPunchingResistanceFireFormula(boltCheckResData, provider));
                texGenerator.AddCalculationDescription(GetBoltShearResistanceFireFormula(boltCheckResData, provider));
            }
            else
            {
                // The static overloads take the formatter and providers as arguments, so this
                // instance is passed as the IFormulaStringUtil.
                texGenerator.AddCalculationDescription(GetBoltTensileResistanceFormula(boltCheckResData, this, provider, provider2));
                // The punching block follows tension and uses the same arguments.
                texGenerator.AddCalculationDescription(GetBoltPunchingResistanceFormula(boltCheckResData, this, provider, provider2));
                texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(boltCheckResData, provider));
            }
            // Bearing comes after the shear block in both modes, followed by the three utilisation
            // blocks in the fixed order tension, shear, interaction.
            texGenerator.AddCalculationDescription(GetBoltBearingResistanceFormula(boltCheckResData, provider));
            // As with the static resistance builders, this instance is passed as the formatter,
            // and provider and provider2 as the two resource providers.
            texGenerator.AddCalculationDescription(GetUnityCheckTension(boltCheckResData, this, provider, provider2));
            texGenerator.AddCalculationDescription(GetUnityCheckShear(boltCheckResData, provider));
            texGenerator.AddCalculationDescription(GetUnityCheckInteractionTensionShear(boltCheckResData, provider));
            // Detailing notes are added only when detailing failed and detailing results exist, so
            // a null DetailingChecksBolt just omits them.
            if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksBolt != null)
            {
                // DetailingMessageFactory receives a code reference prepared by the inherited
                // InitializeDetailingCodeReference, together with the explanation provider.
                texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, InitializeDetailingCodeReference(), provider));
            }
            // Failing info is inserted before the formulas after they are all added, so it appears
            // at the top of the output.
            FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(boltCheckResData, provider3), texGenerator);
            // The final HTML includes every section added above, led by the failing info when
            // there is any.
            return texGenerator.GetHtmlContent();
        }

        /// <summary>
        /// Returns one text line per failed criterion; plates whose criteria all pass are skipped
        /// entirely.
        /// </summary>
        private IList<string> GetInvalidCriteriaForThinPlates(BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
        {
            // Lines are collected in plate order, then in criterion order within each plate. The
            // bolt-level diameter and strength lines are appended last.
            IList<string> list = new List<string>();
            // Each ThinPlateValidity holds one plate's name and its criteria; plates are reported
            // in the order of ThinPlatesValidityEN.
            foreach (ThinPlateValidity item in ctx.ThinPlatesValidityEN)
            {
                // A plate whose criteria all pass adds nothing, including no plate-name line.
                if (item.AreAllCriteriaValid())
                {
                    continue;
                }
                foreach (ThinPlateValidityCriterion validityCriterion in item.ValidityCriteria)
                {
                    // A single criterion can match only one of these type tests, so each failed
                    // criterion adds exactly one line.
                    if (validityCriterion is ThinPlateValidityDistance thinPlateValidityDistance && !thinPlateValidityDistance.IsValid)
                    {
                        // Line format: plate name and colon, the lowercased "TheDimension" text,
                        // the value name in KaTeX with its length, "NotGreaterOrEqualTo", then the
                        // limit name in KaTeX with its length. If the resource returns null,
                        // ?.ToLower yields null and the interpolation prints nothing there.
                        list.Add($"{item.RelatedPlateName + " : "} {explanationsResourceProvider.GetString("TheDimension")?.ToLower()} {FormulasBlock.KaTeX(thinPlateValidityDistance.ValueName + "=")} {ToStr(thinPlateValidityDistance.Value, ConverterType.ceLengthInMM)} {LengthUnitStr} {explanationsResourceProvider.GetString("NotGreaterOrEqualTo")} {FormulasBlock.KaTeX(thinPlateValidityDistance.LimitName + "=")} {ToStr(thinPlateValidityDistance.Limit, ConverterType.ceLengthInMM)} {LengthUnitStr}");
                    }
                    if (validityCriterion is ThinPlateValidityThickness thinPlateValidityThickness && !thinPlateValidityThickness.IsValid)
                    {
                        // Unlike the distance case, the thickness line prints the limit value
                        // without a limit symbol.
                        list.Add($"{item.RelatedPlateName + " : "} {explanationsResourceProvider.GetString("PlateTh")} {FormulasBlock.KaTeX(thinPlateValidityThickness.ValueName + "=")} {ToStr(thinPlateValidityThickness.Value, ConverterType.ceThickness)} {ThicknessUnitStr} {explanationsResourceProvider.GetString("NotGreaterOrEqualTo")} {ToStr(thinPlateValidityThickness.Limit, ConverterType.ceThickness)} {ThicknessUnitStr}");
                    }
                    if (validityCriterion is ThinPlateValidityStrength thinPlateValidityStrength && !thinPlateValidityStrength.IsValid)
                    {
                        // Strength is an upper bound, so it uses "NotLesserOrEqualTo" where the
                        // distance and thickness lines use "NotGreaterOrEqualTo"; like thickness,
                        // it prints the limit without a symbol.
                        list.Add($"{item.RelatedPlateName + " : "} {explanationsResourceProvider.GetString("BearingPlateFu")?.ToLower()} {FormulasBlock.KaTeX(thinPlateValidityStrength.ValueName + "=")} {ToStr(thinPlateValidityStrength.Value, ConverterType.ceStress)} {StressUnitStr} {explanationsResourceProvider.GetString("NotLesserOrEqualTo")} {ToStr(thinPlateValidityStrength.Limit, ConverterType.ceStress)} {StressUnitStr}");
                    }
                }
            }
            // Bolt diameter must be at least 0.006 (6 mm in metres), compared with a 1e-10
            // tolerance so values equal up to rounding pass.
            if (!CI.Extension.IsGreaterOrEqual(ctx.ConnectorDiameter, 0.006, 1e-10))
            {
                // Example: a 0.005 bolt diameter fails this check and prints its value and the
                // 0.006 limit, both converted through ceThickness into the report unit.
                list.Add($"{explanationsResourceProvider.GetString("NomDiamBolt")} {FormulasBlock.KaTeX("d =")} {ToStr(ctx.ConnectorDiameter, ConverterType.ceThickness)} {ThicknessUnitStr} {explanationsResourceProvider.GetString("NotGreaterOrEqualTo")} {ToStr(0.006, ConverterType.ceThickness)} {ThicknessUnitStr}");
            }
            // Bolt f_ub must not exceed 1e9 (1000 MPa in pascals), with the same 1e-10 tolerance.
            if (!CI.Extension.IsLesserOrEqual(ctx.ConnectorFu, 1000000000.0, 1e-10))
            {
                // The 1e9 limit is passed through ceStress, so it prints in the report's stress
                // unit, in the same way as the bolt's f_ub.
                list.Add($"{explanationsResourceProvider.GetString("UltTensStrengthBolt")} {FormulasBlock.KaTeX("f_{ub} =")} {ToStr(ctx.ConnectorFu, ConverterType.ceStress)} {StressUnitStr} {explanationsResourceProvider.GetString("NotLesserOrEqualTo")} {ToStr(1000000000.0, ConverterType.ceStress)} {StressUnitStr}");
            }
            // An empty list means GetThinPlatesRangeOfValidityWarnings writes no warning heading
            // and no list.
            return list;
        }

        /// <summary>
        /// Currently lists only the bending warning; an empty list adds no failing info.
        /// </summary>
        private static List<string> GetFailingInfo(BoltCheckResData ctx, IConnectionChecksResourceProvider connectionChecksResourceProvider)
        {
            // A new list is returned on each call, so InsertFailingInfoBeforeFormulas receives an
            // empty list when the bolt is not in bending.
            List<string> list = new List<string>();
            if (ctx.IsBoltInBending)
            {
                // The warning text comes from CommonFormulas, using the connection-checks provider
                // that only this method reads.
                list.Add(CommonFormulas.GetWarningForBoltsInBending(connectionChecksResourceProvider));
            }
            return list;
        }
    }
}
