/*
 * Turns the results of one anchor check, held in BoltCheckResData, into HTML report blocks. Each
 * block shows a resistance formula as TeX, its value, how it compares with the acting force, and a
 * "where" list of inputs. Each override builds one block with a fresh FormulasBlock, taking labels
 * from the injected resource provider and clause references from CodeReferenceProvider; the
 * methods format numbers already on the result data rather than computing resistances. GetFormulas
 * is the entry point: it passes the data, a TexGenerator and this instance to FormulaHelper, then
 * adds supplementary reinforcement notes, detailing notes, not-checked messages and failure
 * messages. The only state held is the resource provider given to the constructor.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.CAN;

/// <summary>
/// Report generator for anchor checks that overrides the AnchorageFormulasGenerator hooks, one
/// method per check (steel, concrete breakout, pullout, blowout, pryout, interaction and the
/// stand-off checks). Each hook returns a finished HTML fragment, or an empty string where a check
/// is to be left out of the report.
/// </summary>
public class AnchorFormulasCAN : AnchorageFormulasGenerator
{
	/// <summary>
	/// Source of every localized label and explanation text. It is set once in the constructor and
	/// read by all formula methods and the message helpers, so it must be non-null before any of
	/// them runs.
	/// </summary>
	private IExplanationsResourceProvider resourceProvider;

	/// <summary>
	/// Stores the provider as given; no null check is made here, so a null provider only fails
	/// later, at the first GetString call.
	/// </summary>
	public AnchorFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
	{
		resourceProvider = explanationsResourceProvider;
	}

	public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
	{
		// The relation symbol goes between the resistance on the left and the force on the right.
		// With UnityCheckTension at 0.8 the block reads N_sar >= N_f; at 1.2 it reads N_sar < N_f.
		// Because the test is negated "<= 1.0", a NaN unity check also falls into the "<" branch.
		string newEquationRelSums = ((!(ctx.UnityCheckTension <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		// Every formula method uses the same sequence on a new FormulasBlock: header, main
		// equation, "Where" line, explanations, GetExplanations, blank line, GetFormulasBlock. A
		// new method should keep that order so its block matches the others.
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("TensileRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.SteelAnchorTensileRes));
		// The equation text is fixed TeX; only the numbers come from ctx. The displayed N_sar is
		// ctx.BoltTensionResistance as computed elsewhere, not a product evaluated here from the
		// listed factors.
		tEXformula.NewEquation("N_{sar} = A_{se,N} \\cdot \\phi_s \\cdot f_{uta} \\cdot R =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("A_{se,N} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("AseN"));
		tEXformula.AddNewExplanation("\\phi_s =", ToStr(ctx.PhiS, ConverterType.CoefForceAll), null, resourceProvider.GetString("phiS"));
		// The cap in the printed f_uta formula depends on the unit system: 860 MPa for metric and
		// 125 ksi otherwise; the 1.9 factor is the same in both. With f_ya = 400 MPa and f_u = 500
		// MPa the text reads min(860, 760, 500), which gives 500 MPa.
		string futaFormula = FormulasBlock.GetNewFormula((AreUnitsMetric(base.UnitConverterWrapper) ? "f_{uta} = \\text{min}(860 \\space \\text{MPa}, " : "f_{uta} = \\text{min}(125 \\space \\text{ksi}, ") + ToStr(1.9) + "\\cdot f_{ya},\\space f_u)", resourceProvider.GetString("Where").ToLower());
		string fyaExplanation = FormulasBlock.GetNewExplanation("f_{ya} =", ToStr(ctx.Fy, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fya"));
		string fuExplanation = FormulasBlock.GetNewExplanation("f_u =", ToStr(ctx.Fu, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fu"));
		// Builds a nested list: the resource text, then a list holding the f_uta formula followed
		// by an item that holds a second list with the f_ya and f_u lines. Because this string
		// carries HTML, it is added with interpret: true.
		string futaDescription = resourceProvider.GetString("futa") + FormulasBlock.UlWrapper(futaFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fyaExplanation + fuExplanation)));
		tEXformula.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr, futaDescription, interpret: true);
		// The resistance factor here is the steel-tension one; the shear method uses
		// ResFactorSteelShear and the concrete methods use ResFactorCrtStrength, all under the
		// same "R" label.
		tEXformula.AddNewExplanation("R =", ToStr(ctx.ResFactorSteelTension, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
	{
		// An empty string means no block for this check. GetFailingInfo separately calls
		// AddMessageThatConeCheckInTensionFailed with the same data.
		if (ctx.ConcreteConeCheckInTensionFailed)
		{
			return string.Empty;
		}
		// The relation comes from UnityCheckConeTensionRes, but the right-hand force is FtAnc
		// (N_fg), the group tension, rather than the single anchor force used in the steel and
		// pullout blocks.
		string newEquationRelSums = ((!(ctx.UnityCheckConeTensionRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("TensionBreakoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.ConeBreakout));
		// The leading note names the anchors in ListOfAncAnchorIDs that were checked together as a
		// group; the second argument is passed as true.
		tEXformula.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(resourceProvider.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true);
		tEXformula.NewEquation("N_{cbr} = \\frac{A_{Nc}}{A_{Nc0}} \\cdot \\psi_{ed,N} \\cdot \\psi_{ec,N} \\cdot \\psi_{c,N} \\cdot N_{br} =", ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "N_{fg} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("N_{fg} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("FtAnc"));
		tEXformula.AddNewExplanation("A_{Nc} =", ToStr(ctx.Anc, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Anc"));
		tEXformula.AddNewExplanation("A_{Nc0} =", ToStr(ctx.Anc0, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Anc0"));
		string heffWithInputs;
		// Two variants of the h_ef line. When IsHeffReduced is set, the text subtracts h_eff,red
		// and its value is listed. Example: c_a,max = 450 mm and s = 300 mm give max(300, 100) =
		// 300 mm, and a 20 mm reduction prints h_ef = 280 mm. Otherwise the reduction term and its
		// line are left out.
		if (ctx.IsHeffReduced)
		{
			// The trailing lowercase "Where" is passed as an extra argument, so the inputs that
			// follow are introduced by that word. The divisor 1.5 goes through ToStr so it takes
			// the report's number format.
			string heffFormulaExplanation = FormulasBlock.GetNewExplanation("h_{ef} = \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5) + "}, \\frac{s}{3}) - h_{eff,red} =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("heff"), resourceProvider.GetString("Where").ToLower());
			string caMaxExplanation = FormulasBlock.GetNewExplanation("c_{a,max}=", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("caMax"));
			string sMaxExplanation = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("sMax"));
			string heffReductionExplanation = FormulasBlock.GetNewExplanation("h_{eff,red} =", ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("heffReduction"));
			// The h_ef line and its inputs are kept as one string because they are nested under
			// the psi_ed,N explanation below, not added as a top-level explanation.
			heffWithInputs = heffFormulaExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(caMaxExplanation + sMaxExplanation + heffReductionExplanation));
		}
		else
		{
			string heffFormulaExplanation = FormulasBlock.GetNewExplanation("h_{ef} = \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5) + "}, \\frac{s}{3}) =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("heff"), resourceProvider.GetString("Where").ToLower());
			string caMaxExplanation = FormulasBlock.GetNewExplanation("c_{a,max} =", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("caMax"));
			string sMaxExplanation = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("sMax"));
			heffWithInputs = heffFormulaExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(caMaxExplanation + sMaxExplanation));
		}
		// Printed as min(0.7 + 0.3·c_a,min / (1.5·h_ef), 1). Example: c_a,min = 150 mm and h_ef =
		// 200 mm give 0.7 + 45/300 = 0.85, which is below the cap of 1.
		string psiEdnFormula = FormulasBlock.GetNewFormula("\\psi_{ed,N} = \\text{min}(" + ToStr(0.7) + " + \\frac{" + ToStr(0.3) + "\\cdot c_{a,min}}{" + ToStr(1.5) + "\\cdot h_{ef}}, 1)", resourceProvider.GetString("Where").ToLower());
		string caMinExplanation = FormulasBlock.GetNewExplanation("c_{a,min}=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("caMin"));
		// psi_ed,N depends on both c_a,min and h_ef, so the h_ef derivation built above is nested
		// inside this description instead of having its own entry.
		string psiEdnDescription = resourceProvider.GetString("psiEdn") + FormulasBlock.UlWrapper(psiEdnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(caMinExplanation + heffWithInputs)));
		// "interpret: true" is passed on every entry whose description carries nested HTML lists.
		// Entries with plain resource heffWithInputs leave it off.
		tEXformula.AddNewExplanation("\\psi_{ed,N} =", ToStr(ctx.PsiEdn, ConverterType.CoefForceAll), null, psiEdnDescription, interpret: true);
		tEXformula.AddNewExplanation("\\psi_{c,N} =", ToStr(ctx.PsiCn, ConverterType.CoefForceAll), null, resourceProvider.GetString("psiCn"));
		string psiEcnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ecx,N} \\cdot \\psi_{ecy,N}", resourceProvider.GetString("Where").ToLower());
		// Each eccentricity factor is printed as 1 / (1 + 2e / (3h_ef)). Example: e_x,N = 50 mm
		// and h_ef = 150 mm give 1 / (1 + 100/450), which is about 0.818. The x and y factors
		// multiply to give psi_ec,N.
		string psiEcnXExplanation = FormulasBlock.GetNewExplanation("\\psi_{ecx,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{x,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNx, ConverterType.CoefForceAll), null, resourceProvider.GetString("psiEcnX"));
		string eNxExplanation = FormulasBlock.GetNewExplanation("e_{x,N} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("eNx"));
		string psiEcnYExplanation = FormulasBlock.GetNewExplanation("\\psi_{ecy,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{y,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNy, ConverterType.CoefForceAll), null, resourceProvider.GetString("psiEcnY"));
		string eNyExplanation = FormulasBlock.GetNewExplanation("e_{y,N} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("eNy"));
		// A short h_ef line without its derivation. It is reused in the psi_ec,N list and again in
		// the N_br list below.
		string heffExplanation = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("heff"));
		string psiEcnDescription = resourceProvider.GetString("psiEcn_AM") + FormulasBlock.UlWrapper(psiEcnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiEcnXExplanation + eNxExplanation + psiEcnYExplanation + eNyExplanation + heffExplanation)));
		tEXformula.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.CoefForceAll), null, psiEcnDescription, interpret: true);
		// The h_ef exponent 1.5 goes through ToStr, so it follows the same number format as the
		// values.
		string nbrFormula = FormulasBlock.GetNewFormula("N_{br} = k_c \\cdot \\phi_c \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot h_{ef}^{" + ToStr(1.5) + "} \\cdot R", resourceProvider.GetString("Where").ToLower());
		string kcExplanation = FormulasBlock.GetNewExplanation("k_c=", ToStr(ctx.CoeffKc, ConverterType.CoefForceAll), null, resourceProvider.GetString("kc"));
		string phiCExplanation = FormulasBlock.GetNewExplanation("\\phi_c=", ToStr(ctx.PhiC, ConverterType.CoefForceAll), null, resourceProvider.GetString("PhiC"));
		string lambdaAExplanation = FormulasBlock.GetNewExplanation("\\lambda_a=", ToStr(ctx.lambdaA, ConverterType.CoefForceAll), null, resourceProvider.GetString("lambdaA"));
		string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fc"));
		string rExplanation = FormulasBlock.GetNewExplanation("R=", ToStr(ctx.ResFactorCrtStrength, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		// heffExplanation (h_ef) is reused in this list, because N_br also depends on h_ef^1.5.
		string nbrDescription = resourceProvider.GetString("Nbr") + FormulasBlock.UlWrapper(nbrFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(kcExplanation + phiCExplanation + lambdaAExplanation + fcExplanation + heffExplanation + rExplanation)));
		tEXformula.AddNewExplanation("N_{br} =", ToStr(ctx.Nbr, ConverterType.Force), ForceUnitStr, nbrDescription, interpret: true);
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
	{
		// Pullout is compared against BoltTensionForce (N_f), the force on the single anchor, not
		// the group force used in the cone breakout block.
		string newEquationRelSums = ((!(ctx.UnityCheckConcretePullOutRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("PulloutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.PullOutCheck));
		tEXformula.NewEquation("N_{cpr} = \\psi_{c,P} \\cdot N_{pr} =", ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		// The label is psi_c,P but the resource key is "phiCp"; the text shown comes from that
		// key.
		tEXformula.AddNewExplanation("\\psi_{c,P} =", ToStr(ctx.PsiCp, ConverterType.CoefForceAll), null, resourceProvider.GetString("phiCp"));
		// Printed as N_pr = 8·A_brg·phi_c·f_c'·R. The 8 is written directly into the TeX string
		// rather than passed through ToStr, so it does not take the report's number format the way
		// the other literals do.
		string nprFormula = FormulasBlock.GetNewFormula("N_{pr} = 8 \\cdot A_{brg} \\cdot \\phi_c \\cdot f_c' \\cdot R", resourceProvider.GetString("Where").ToLower());
		string abrgExplanation = FormulasBlock.GetNewExplanation("A_{brg}=", ToStr(ctx.Abrg, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Abrg"));
		string phiCExplanation = FormulasBlock.GetNewExplanation("\\phi_c=", ToStr(ctx.PhiC, ConverterType.CoefForceAll), null, resourceProvider.GetString("PhiC"));
		string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fc"));
		string rExplanation = FormulasBlock.GetNewExplanation("R=", ToStr(ctx.ResFactorCrtStrength, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		string nprDescription = resourceProvider.GetString("Npr") + FormulasBlock.UlWrapper(nprFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(abrgExplanation + phiCExplanation + fcExplanation + rExplanation)));
		tEXformula.AddNewExplanation("N_{pr} =", ToStr(ctx.Npr, ConverterType.Force), ForceUnitStr, nprDescription, interpret: true);
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
	{
		// The blowout block is driven by UnityCheckConcreteEdgefailureRes, and its reference is
		// the edge failure clause.
		string newEquationRelSums = ((!(ctx.UnityCheckConcreteEdgefailureRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("SidefaceBlowoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.EdgeFailureCheck));
		tEXformula.NewEquation("N_{sbgr} = r_c \\cdot N_{sbr} =", ToStr(ctx.ConcreteEdgeFailureResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		// Printed as r_c = min((1 + c_a2/c_a1)/4, (1 + s/(6c_a1))/2), bounded to 0.5..1. Example:
		// c_a1 = 100 mm, c_a2 = 200 mm and s = 300 mm give min(0.75, 0.75) = 0.75.
		string ancEdgeRedFactorFormula = FormulasBlock.GetNewFormula("r_c = \\text{min}(\\frac{1 + \\frac{c_{a2}}{c_{a1}}}{4}, \\frac{1 + \\frac{s}{6 \\cdot c_{a1}}}{2}), \\space" + ToStr(0.5) + "\\space \\le r_c \\le1", resourceProvider.GetString("Where").ToLower());
		// c_a1 is taken from CaMin and c_a2 from CaMax. The spacing below is S_AncMin, whereas the
		// cone breakout block uses S_AncMax for s.
		string ca1Explanation = FormulasBlock.GetNewExplanation("c_{a1} =", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca1"));
		string ca2Explanation = FormulasBlock.GetNewExplanation("c_{a2} =", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca2"));
		string sExplanation = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMin, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("s"));
		string ancEdgeRedFactorDescription = resourceProvider.GetString("ancEdgeRedFactor") + FormulasBlock.UlWrapper(ancEdgeRedFactorFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ca1Explanation + ca2Explanation + sExplanation)));
		tEXformula.AddNewExplanation("r_c =", ToStr(ctx.SideFaceReduction, ConverterType.CoefForceAll), null, ancEdgeRedFactorDescription, interpret: true);
		// The constant 13.3 is formatted with ToStr. Unlike the other formulas here, no lowercase
		// "Where" is passed, so the input list follows directly.
		string nsbrFormula = FormulasBlock.GetNewFormula("N_{sbr} =" + ToStr(13.3) + "\\cdot c_{a1} \\cdot \\sqrt{A_{bgr}} \\cdot \\phi_c \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot R", null);
		// The label is A_bgr while the value is ctx.Abrg and the resource key "Abrg", the same
		// bearing area shown in the pullout block.
		string abrgExplanation = FormulasBlock.GetNewExplanation("A_{bgr} =", ToStr(ctx.Abrg, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Abrg"));
		string phiCExplanation = FormulasBlock.GetNewExplanation("\\phi_c=", ToStr(ctx.PhiC, ConverterType.CoefForceAll), null, resourceProvider.GetString("PhiC"));
		string lambdaAExplanation = FormulasBlock.GetNewExplanation("\\lambda_a=", ToStr(ctx.lambdaA, ConverterType.CoefForceAll), null, resourceProvider.GetString("lambdaA"));
		string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fc"));
		string rExplanation = FormulasBlock.GetNewExplanation("R=", ToStr(ctx.ResFactorCrtStrength, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		string nsbrDescription = resourceProvider.GetString("Nsbr") + FormulasBlock.UlWrapper(nsbrFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(abrgExplanation + phiCExplanation + lambdaAExplanation + fcExplanation + rExplanation)));
		tEXformula.AddNewExplanation("N_{sbr} =", ToStr(ctx.Nsbr, ConverterType.Force), ForceUnitStr, nsbrDescription, interpret: true);
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
	{
		// UnityCheckShearRes drives both this block and the stand-off shear block.
		string newEquationRelSums = ((!(ctx.UnityCheckShearRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("ShearRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.DesignStrengthShear));
		// For a flexible plate on a mortar joint, the equation gains the factor r_m, and an
		// explanation line for it is added right after "Where". Other contact types print the
		// equation without it.
		if (ctx.BasePlateContactType.Equals(BasePlateContactType.FlexiblePlateMortarConnection))
		{
			tEXformula.NewEquation("V_{sar} =  r_m \\cdot A_{se,V} \\cdot \\phi_s \\cdot" + ToStr(0.6) + "\\cdot f_{uta} \\cdot R =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, newEquationRelSums, "V_f =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
			// r_m is printed from the literal 0.8, not read from ctx, so this line always shows
			// 0.8 whatever factor was used to get BoltShearResistanceAnchor.
			tEXformula.AddNewExplanation("r_m =", ToStr(0.8), null, resourceProvider.GetString("MortarJointFactor"));
		}
		else
		{
			tEXformula.NewEquation("V_{sar} = A_{se,V} \\cdot \\phi_s \\cdot" + ToStr(0.6) + "\\cdot f_{uta} \\cdot R =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, newEquationRelSums, "V_f =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		}
		// A_se,V shows ConnectorTensileArea, the same area as A_se,N in the tension block, under a
		// separate resource key.
		tEXformula.AddNewExplanation("A_{se,V} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("AseV"));
		tEXformula.AddNewExplanation("\\phi_s =", ToStr(ctx.PhiS, ConverterType.CoefForceAll), null, resourceProvider.GetString("phiS"));
		// This is the same unit-dependent f_uta futaDescription as in the tension check. Changing one without
		// the other would make the two blocks disagree.
		string futaFormula = FormulasBlock.GetNewFormula((AreUnitsMetric(base.UnitConverterWrapper) ? "f_{uta} = \\text{min}(860 \\space \\text{MPa}, " : "f_{uta} = \\text{min}(125 \\space \\text{ksi}, ") + ToStr(1.9) + "\\cdot f_{ya},\\space f_u)", resourceProvider.GetString("Where").ToLower());
		string fyaExplanation = FormulasBlock.GetNewExplanation("f_{ya} =", ToStr(ctx.Fy, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fya"));
		string fuExplanation = FormulasBlock.GetNewExplanation("f_u =", ToStr(ctx.Fu, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fu"));
		string futaDescription = resourceProvider.GetString("futa") + FormulasBlock.UlWrapper(futaFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fyaExplanation + fuExplanation)));
		tEXformula.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr, futaDescription, interpret: true);
		tEXformula.AddNewExplanation("R =", ToStr(ctx.ResFactorSteelShear, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
	{
		// Nothing is printed when the shear cone check failed or the breakout resistance is
		// exactly 0.0. The exact comparison means a very small nonzero resistance still produces a
		// block.
		if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance == 0.0)
		{
			return string.Empty;
		}
		FormulasBlock tEXformula = new FormulasBlock();
		// Here the relation is worked out after the FormulasBlock is created, the reverse of the
		// other methods; the order has no effect because it only reads ctx.
		string newEquationRelSums = ((!(ctx.UnityCheckConcreteShearBreakOutRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		tEXformula.NewHeader(resourceProvider.GetString("ShearBreakoutCheck"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.ConcreteShearBreakOut));
		tEXformula.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(resourceProvider.GetString("ShearBreakoutGroupCheck_AM"), ctx.ListOfAvcAnchorIDs), true);
		// The right-hand force is CriticalSegmentShearConeBreakoutForce (V_g). The pryout block
		// puts ShearBreakOutForce on its right side, under the same V_g label.
		tEXformula.NewEquation("V_{cbr} = \\frac{A_{Vc}}{A_{Vc0}} \\cdot \\Psi_{ec,V} \\cdot \\psi_{ed,V} \\cdot \\psi_{c,V} \\cdot \\psi_{h,V} \\cdot \\psi_{\\alpha,V} \\cdot V_{br} =", ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "V_g =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("V_g =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("Vg"));
		tEXformula.AddNewExplanation("A_{Vc} =", ToStr(ctx.Avc, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Avc"));
		tEXformula.AddNewExplanation("A_{Vc0} =", ToStr(ctx.Avc0, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("Avc0"));
		// Printed as 1 / (1 + 2e_V' / (3c_a1)). Example: e_V' = 60 mm and c_a1 = 200 mm give 1 /
		// (1 + 120/600), about 0.833.
		string psiEcvFormula = FormulasBlock.GetNewFormula("\\psi_{ec,V} = \\frac{1}{1 + \\frac{2 \\cdot e_V'}{3 \\cdot c_{a1}}}", resourceProvider.GetString("Where").ToLower());
		string eVExplanation = FormulasBlock.GetNewExplanation("e_V' =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("eV"));
		string ca1WithInputs;
		// When CaReduction is nonzero, c_a1 is shown as c_a1,0 - c_a,red, with both parts listed.
		// The comparison is an exact 0.0 test, so any nonzero reduction takes this branch.
		if (ctx.CaReduction != 0.0)
		{
			string ca1LoadDirectionReducedExplanation = FormulasBlock.GetNewExplanation("c_{a1} = c_{a1,0} - c_{a,red} =", ToStr(ctx.CaNorm, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca1LoadDirectionReduced"), resourceProvider.GetString("Where").ToLower());
			// When IsCa1ReducedInAvcCalculation is set, c_a1,0 is shown with the bound
			// max(h_a/1.5, c_a2,max/1.5, s/3), and c_a2,max and s are listed. Otherwise those two
			// strings are empty and drop out of the concatenation. Both variants print ctx.CaNorm.
			string ca1LoadDirectionExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewConstrainedExplanation("c_{a1,0}=", ToStr(ctx.CaNorm, ConverterType.Length), LengthUnitStr, "\\le \\text{max} \\left( \\frac{h_a}{" + ToStr(1.5) + "}, \\frac{c_{a2,max}}{" + ToStr(1.5) + "}, \\frac{s}{3} \\right)", resourceProvider.GetString("ca1LoadDirection")) : FormulasBlock.GetNewExplanation("c_{a1,0}=", ToStr(ctx.CaNorm, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca1LoadDirection")));
			string ca1ReductionExplanation = FormulasBlock.GetNewExplanation("c_{a,red} =", ToStr(ctx.CaReduction, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca1Reduction"));
			string c2maxExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewExplanation("c_{a2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("c2max")) : string.Empty);
			string spacingMaxFastenerGroupExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SpacingShearBreakout, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("spacingMaxFastenerGroup")) : string.Empty);
			ca1WithInputs = ca1LoadDirectionReducedExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ca1LoadDirectionExplanation + ca1ReductionExplanation + c2maxExplanation + spacingMaxFastenerGroupExplanation));
		}
		else
		{
			string ca1LoadDirectionExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewConstrainedExplanation("c_{a1}=", ToStr(ctx.CaNorm, ConverterType.Length), LengthUnitStr, "\\le \\text{max} \\left( \\frac{h_a}{" + ToStr(1.5) + "}, \\frac{c_{a2,max}}{" + ToStr(1.5) + "}, \\frac{s}{3} \\right)", resourceProvider.GetString("ca1LoadDirection")) : FormulasBlock.GetNewExplanation("c_{a1}=", ToStr(ctx.CaNorm, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca1LoadDirection")));
			string c2maxExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewExplanation("c_{a2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("c2max")) : string.Empty);
			string spacingMaxFastenerGroupExplanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SpacingShearBreakout, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("spacingMaxFastenerGroup")) : string.Empty);
			ca1WithInputs = ca1LoadDirectionExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ca1LoadDirectionExplanation + c2maxExplanation + spacingMaxFastenerGroupExplanation));
		}
		// ca1WithInputs is nested under both psi_ec,V and psi_ed,V, because both factors use c_a1.
		string psiEcvDescription = resourceProvider.GetString("psiEcv") + FormulasBlock.UlWrapper(psiEcvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(eVExplanation + ca1WithInputs)));
		tEXformula.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.CoefForceAll), null, psiEcvDescription, interpret: true);
		// Printed as 0.7 + 0.3·c_a2 / (1.5·c_a1), at most 1. Example: c_a2 = 150 mm and c_a1 = 200
		// mm give 0.7 + 45/300 = 0.85.
		string psiEdvFormula = FormulasBlock.GetNewFormula("\\psi_{ed,V} =" + ToStr(0.7) + " + " + ToStr(0.3) + "\\cdot \\frac{c_{a2}}{" + ToStr(1.5) + "\\cdot c_{a1}} \\le 1", resourceProvider.GetString("Where").ToLower());
		// c_a2 here is CaPerp, the edge distance across the load; c_a2,max above is CaPerpMax.
		string ca2LoadDirectionExplanation = FormulasBlock.GetNewExplanation("c_{a2} =", ToStr(ctx.CaPerp, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ca2LoadDirection"));
		string psiEdvDescription = resourceProvider.GetString("psiEdv") + FormulasBlock.UlWrapper(psiEdvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ca1WithInputs + ca2LoadDirectionExplanation)));
		tEXformula.AddNewExplanation("\\psi_{ed,V} =", ToStr(ctx.PsiEdv, ConverterType.CoefForceAll), null, psiEdvDescription, interpret: true);
		tEXformula.AddNewExplanation("\\psi_{c,V} =", ToStr(ctx.PsiCv, ConverterType.CoefForceAll), null, resourceProvider.GetString("psiCv"));
		// Printed as sqrt(1.5·c_a1 / h_a), at least 1. Example: c_a1 = 200 mm and h_a = 250 mm
		// give sqrt(300/250), about 1.095. h_a is read from ctx.Hc.
		string psiHvFormula = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\sqrt{\\frac{" + ToStr(1.5) + "\\cdot c_{a1}}{h_a}} \\ge 1", resourceProvider.GetString("Where").ToLower());
		string haExplanation = FormulasBlock.GetNewExplanation("h_a =", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("ha_AM"));
		string psiHvDescription = resourceProvider.GetString("psiHv") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(haExplanation)));
		tEXformula.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.CoefForceAll), null, psiHvDescription, interpret: true);
		// Printed as sqrt(1 / (cos²α_V + (0.5·sin α_V)²)). At α_V = 0 it is 1; at 90° it is
		// sqrt(1/0.25) = 2.
		string psiAlphaVFormula = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 + (" + ToStr(0.5) + " \\cdot \\sin \\alpha_V)^2}}", resourceProvider.GetString("Where").ToLower());
		string alphaVExplanation = FormulasBlock.GetNewExplanation("\\alpha_V =", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, resourceProvider.GetString("AlphaV_AM"));
		string psiAlphaVDescription = resourceProvider.GetString("psiAlphaV") + FormulasBlock.UlWrapper(psiAlphaVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaVExplanation)));
		tEXformula.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.CoefForceAll), null, psiAlphaVDescription, interpret: true);
		// V_br is printed as the smaller of two expressions. The first scales with
		// (l_e/d_a)^0.2·sqrt(d_a) and the second uses the factor 3.75; both share
		// phi_c·lambda_a·sqrt(f_c')·c_a1^1.5·R.
		string vbrFormula = FormulasBlock.GetNewFormula("V_{br} = \\text{min}(" + ToStr(0.58) + "\\cdot (\\frac{l_e}{d_a})^{" + ToStr(0.2) + "} \\cdot \\sqrt{d_a} \\cdot \\phi_c \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot c_{a1}^{" + ToStr(1.5) + "} \\cdot R," + ToStr(3.75) + " \\cdot \\phi_c \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot c_{a1}^{" + ToStr(1.5) + "} \\cdot R )", resourceProvider.GetString("Where").ToLower());
		string loadBearingLenAncShearExplanation = FormulasBlock.GetNewExplanation("l_e =", ToStr(ctx.ShearBearingLength, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("loadBearingLenAncShear"));
		// The anchor diameter is formatted as a thickness, so it uses ThicknessUnitStr rather than
		// the length unit used for edge distances.
		string dAncExplanation = FormulasBlock.GetNewExplanation("d_a =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, resourceProvider.GetString("dAnc"));
		string phiCExplanation = FormulasBlock.GetNewExplanation("\\phi_c =", ToStr(ctx.PhiC, ConverterType.CoefForceAll), null, resourceProvider.GetString("PhiC"));
		string lambdaAExplanation = FormulasBlock.GetNewExplanation("\\lambda_a =", ToStr(ctx.lambdaA, ConverterType.CoefForceAll), null, resourceProvider.GetString("lambdaA"));
		string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("fc"));
		string rExplanation = FormulasBlock.GetNewExplanation("R =", ToStr(ctx.ResFactorCrtStrength, ConverterType.CoefForceAll), null, resourceProvider.GetString("R"));
		string vbrDescription = resourceProvider.GetString("Vbr") + FormulasBlock.UlWrapper(vbrFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(loadBearingLenAncShearExplanation + dAncExplanation + phiCExplanation + lambdaAExplanation + fcExplanation + rExplanation)));
		tEXformula.AddNewExplanation("V_{br} =", ToStr(ctx.Vbr, ConverterType.Force), ForceUnitStr, vbrDescription, interpret: true);
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.UnityCheckPryOutfailureResistanceRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("PryoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.PryOutfailureCheck));
		// N_cpr is shown as its own value (ctx.Ncp) without a derivation; V_cpr is k_cp times it.
		tEXformula.NewEquation("V_{cpr} = k_{cp} \\cdot N_{cpr} =", ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "V_g =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("k_{cp} =", ToStr(ctx.CoeffKcp, ConverterType.CoefForceAll), null, resourceProvider.GetString("kcp"));
		tEXformula.AddNewExplanation("N_{cpr} =", ToStr(ctx.Ncp, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("Ncp"));
		tEXformula.AddNewExplanation("V_g =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("Vg"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
	{
		// For the interaction the relation symbols are ">" and "<=" because the sum sits on the
		// left and 1 on the right. Example: U_tt = 0.6 and U_ts = 0.5 give about 0.427 + 0.315 =
		// 0.742, which prints "<= 1".
		string newEquationRelSums = ((!(ctx.InteractionTensionShear <= 1.0)) ? FormulasBlock.GetHTMLRel(">") : FormulasBlock.GetHTMLRel("<="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("Interaction"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.TensionShearInteraction));
		// null is passed for both unit strings and for the right-hand label, so only the number 1
		// appears on the right.
		tEXformula.NewEquation("{U_{tt}}^{5/3} + {U_{ts}}^{5/3} =", ToStr(ctx.InteractionTensionShear, ConverterType.CoefForceAll), null, newEquationRelSums, null, ToStr(1.0), null);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		// The maxima of the tension and shear unity checks are shown, not the values of this
		// anchor's individual checks.
		tEXformula.AddNewExplanation("U_{tt} =", ToStr(ctx.UnityCheckTensionMax, ConverterType.CoefForceAll), null, resourceProvider.GetString("Utt"));
		tEXformula.AddNewExplanation("U_{ts} =", ToStr(ctx.UnityCheckShearMax, ConverterType.CoefForceAll), null, resourceProvider.GetString("Uts"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
	{
		// The stand-off tension block reuses UnityCheckTension and BoltTensionResistance, the same
		// fields as the anchor steel tension block, but with a steel reference and T_r notation.
		string newEquationRelSums = ((!(ctx.UnityCheckTension <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("StandoffTensileRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.StandoffAxialTension));
		tEXformula.NewEquation("T_r = \\phi \\cdot A_s \\cdot F_y =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "T_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.CoefForceAll), null, resourceProvider.GetString("phi"));
		tEXformula.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("As"));
		tEXformula.AddNewExplanation("F_y =", ToStr(ctx.Fy, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("Fy"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.UnityCheckCompression <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("StandoffCompressiveRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.CE4));
		// C_f is printed as the absolute value of BoltTensionForce, so a negative axial force
		// shows as a positive compressive load. Example for the denominator: lambda = 1 and n =
		// 1.34 give 2^(1/1.34), about 1.68.
		tEXformula.NewEquation("C_r = \\frac{\\phi \\cdot A_s \\cdot F_y}{(1 + \\lambda^{2 \\cdot n})^{\\frac1n}} =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, newEquationRelSums, "C_f =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("\\lambda = \\sqrt{\\frac{F_y}{F_e}} =", ToStr(ctx.LambdaSlenderness, ConverterType.CoefForceAll), null, resourceProvider.GetString("lambdaSlender"));
		// The effective length in F_e is 2·l, with l taken from ctx.le.
		tEXformula.AddNewExplanation("F_e = \\frac{\\pi^2 \\cdot E}{\\left(\\frac{2 \\cdot l}{r}\\right)^2} =", ToStr(ctx.Fe, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("Fe"));
		tEXformula.AddNewExplanation("l =", ToStr(ctx.le, ConverterType.Length), LengthUnitStr, resourceProvider.GetString("Lgap"));
		tEXformula.AddNewExplanation("r = \\sqrt{\\frac{I}{A_s}} =", ToStr(ctx.r, ConverterType.Thickness), ThicknessUnitStr, resourceProvider.GetString("rGyration"));
		tEXformula.AddNewExplanation("I = \\frac{\\pi \\cdot {d_s}^4}{64} =", ToStr(ctx.Is, ConverterType.Length4), Length4UnitStr, resourceProvider.GetString("I"));
		tEXformula.AddNewExplanation("n = ", ToStr(ctx.CoeffN, ConverterType.CoefForceAll), null, resourceProvider.GetString("nCompRes"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.UnityCheckShearRes <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("StandoffShearRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.StandoffShear));
		tEXformula.NewEquation("V_r = \\phi \\cdot" + ToStr(0.66) + "\\cdot A_v \\cdot F_y =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, newEquationRelSums, "V_f =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.CoefForceAll), null, resourceProvider.GetString("phi"));
		// Printed as A_v = 0.844·A_s, with A_s the connector tensile area. Example: A_s = 245 mm²
		// gives about 207 mm².
		string avFormula = FormulasBlock.GetNewFormula("A_v =" + ToStr(0.844) + "\\cdot A_s", resourceProvider.GetString("Where").ToLower());
		string asExplanation = FormulasBlock.GetNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, resourceProvider.GetString("As"));
		string avDescription = resourceProvider.GetString("Av") + FormulasBlock.UlWrapper(avFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(asExplanation)));
		tEXformula.AddNewExplanation("A_v =", ToStr(ctx.Av, ConverterType.Area), AreaUnitStr, avDescription, interpret: true);
		tEXformula.AddNewExplanation("F_y =", ToStr(ctx.Fy, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("Fy"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.UnityCheckBending <= 1.0)) ? FormulasBlock.GetHTMLRel("<") : FormulasBlock.GetHTMLRel(">="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("StandoffBendingRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.CE4TF1));
		tEXformula.NewEquation("M_r = \\phi \\cdot Z \\cdot F_y =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, newEquationRelSums, "M_f =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.CoefForceAll), null, resourceProvider.GetString("phi"));
		// Printed as Z = d_s³/6, with d_s the diameter reduced by the thread. Example: d_s = 20 mm
		// gives 8000/6, about 1333 mm³.
		string zFormula = FormulasBlock.GetNewFormula("Z = \\frac{d_s^3}{6}", resourceProvider.GetString("Where").ToLower());
		string dAncExplanation = FormulasBlock.GetNewExplanation("d_s =", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.Thickness), ThicknessUnitStr, resourceProvider.GetString("dAnc"));
		string zDescription = resourceProvider.GetString("Z") + FormulasBlock.UlWrapper(zFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dAncExplanation)));
		tEXformula.AddNewExplanation("Z =", ToStr(ctx.PlasticSectionModulus, ConverterType.Length3), Length3UnitStr, zDescription, interpret: true);
		tEXformula.AddNewExplanation("F_y =", ToStr(ctx.Fy, ConverterType.Stress), StressUnitStr, resourceProvider.GetString("Fy"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.InteractionTensionShearSteel <= 1.0)) ? FormulasBlock.GetHTMLRel(">") : FormulasBlock.GetHTMLRel("<="));
		FormulasBlock tEXformula = new FormulasBlock();
		tEXformula.NewHeader(resourceProvider.GetString("StandoffInteraction"), CodeReferenceProvider.GetSteel(ReferenceSteel.StandOffDesignOfSteelComponents));
		// A positive BoltTensionForce prints the tension form N_f/T_r. Zero or negative prints
		// C_f/C_r, where C_f is the raw BoltTensionForce without Math.Abs. Both forms add M_f/M_r
		// and share the relation computed above.
		if (ctx.BoltTensionForce > 0.0)
		{
			tEXformula.NewEquation("\\frac{N_f}{T_r} + \\frac{M_f}{M_r} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.CoefForceAll), null, newEquationRelSums, null, ToStr(1.0), null);
			tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
			tEXformula.AddNewExplanation("N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("NfStandoff"));
			tEXformula.AddNewExplanation("T_r =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("Tr"));
			tEXformula.AddNewExplanation("M_f =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, resourceProvider.GetString("Mf"));
			tEXformula.AddNewExplanation("M_r =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, resourceProvider.GetString("Mr"));
		}
		else
		{
			tEXformula.NewEquation("\\frac{C_f}{C_r} + \\frac{M_f}{M_r} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.CoefForceAll), null, newEquationRelSums, null, ToStr(1.0), null);
			tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
			tEXformula.AddNewExplanation("C_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("NfStandoff"));
			tEXformula.AddNewExplanation("C_r =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("Cr"));
			tEXformula.AddNewExplanation("M_f =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, resourceProvider.GetString("Mf"));
			tEXformula.AddNewExplanation("M_r =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, resourceProvider.GetString("Mr"));
		}
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	public override string GetFormulas(IBaseCheckResData results)
	{
		// Only BoltCheckResData is supported; any other IBaseCheckResData, or null, raises
		// ArgumentException before any output is built.
		BoltCheckResData boltCheckResData = results as BoltCheckResData;
		if (boltCheckResData == null)
		{
			throw new ArgumentException("Expected BoltCheckResData", "results");
		}
		TexGenerator texGenerator = new TexGenerator();
		// This instance is passed along with the data and the generator; the formula blocks are
		// appended there before the notes below.
		FormulaHelper.GenerateAndAppendFormulas(boltCheckResData, texGenerator, this);
		texGenerator.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(boltCheckResData, this, CodeReferenceProvider, resourceProvider));
		// A detailing message is added only when detailing is not OK and DetailingChecksAnchor
		// exists. A failed status with null checks adds nothing.
		if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksAnchor != null)
		{
			texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, InitializeDetailingCodeReference(), resourceProvider));
		}
		// Not-checked messages are inserted first and failure messages second, both through
		// InsertFailingInfoBeforeFormulas; the final order in the page depends on that method.
		FormulasGenerator.InsertFailingInfoBeforeFormulas(GetNotCheckedMessages(boltCheckResData), texGenerator);
		FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(boltCheckResData), texGenerator);
		return texGenerator.GetHtmlContent();
	}

	/// <summary>
	/// Collects failure notes from four CommonFormulas helpers in a fixed order. Each helper
	/// receives the same list and the result data; the list may stay empty.
	/// </summary>
	private List<string> GetFailingInfo(BoltCheckResData ctx)
	{
		List<string> messages = new List<string>();
		CommonFormulas.AddMessageThatConeCheckInTensionFailed(messages, ctx, resourceProvider);
		CommonFormulas.AddMessageThatEdgeCheckInShearFailed(messages, ctx, resourceProvider);
		CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(messages, ctx, resourceProvider);
		// The different-anchor-types note is the only one given a code reference, the group check
		// for multiple anchors.
		CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(messages, ctx, CodeReferenceProvider.GetConcrete(ReferenceConcrete.ConcreteGroupCheckMultipleAnchors), resourceProvider);
		return messages;
	}

	private List<string> GetNotCheckedMessages(BoltCheckResData ctx)
	{
		List<string> messages = new List<string>();
		// The notes below are gathered only when BoltTensionForce passes the CI.Extension.IsZero
		// guard. Otherwise the list comes back empty.
		if (!CI.Extension.IsZero(ctx.BoltTensionForce))
		{
			// Straight resined anchors get the full message from GetMessageAnchorTypeStraight,
			// which already ends with the splitting sentence. T-bolt resined and headed cast-in
			// anchors get only that sentence. Other anchor types add nothing.
			if (ctx.AnchorType == AnchorType.StraightResined)
			{
				messages.Add(GetMessageAnchorTypeStraight());
			}
			if (ctx.AnchorType == AnchorType.TBoltResined || ctx.AnchorType == AnchorType.HeadedCastIn)
			{
				messages.Add(resourceProvider.GetString("AnchorsShallSatisfyRequirementsToPrecludeSplittingFailure") + " " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.EC2_4_7_SplittingFailure) + ".");
			}
		}
		return messages;
	}

	public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
	{
		string newEquationRelSums = ((!(ctx.InteractionTensionShearConcrete <= 1.0)) ? FormulasBlock.GetHTMLRel(">") : FormulasBlock.GetHTMLRel("<="));
		FormulasBlock tEXformula = new FormulasBlock();
		// This header is the only one built without a code reference argument.
		tEXformula.NewHeader(resourceProvider.GetString("StandoffInteractionConcrete"));
		// The TeX shows V_f over the smaller of phi·V_cbr and phi·V_cpr, and N_f over the smallest
		// of phi·N_cbr, phi·N_pr and phi·N_sbr, each raised to 5/3. The value printed is
		// ctx.InteractionTensionShearConcrete; it is not evaluated here.
		tEXformula.NewEquation("(\\frac{V_f}{min(\\phi V_{cbr}, \\phi V_{cpr}})^{5/3} + (\\frac{N_f}{min(\\phi N_{cbr}, \\phi N_{pr}, \\phi N_{sbr}})^{5/3} =", ToStr(ctx.InteractionTensionShearConcrete, ConverterType.CoefForceAll), null, newEquationRelSums, null, ToStr(1.0), null);
		tEXformula.NewPlainHtml(resourceProvider.GetString("Where"));
		tEXformula.AddNewExplanation("V_f =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, resourceProvider.GetString("VfStandoff"));
		// N_f is printed as a magnitude, so compression and tension both show as positive values.
		tEXformula.AddNewExplanation("N_f =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, resourceProvider.GetString("NfStandoff"));
		tEXformula.GetExplanations();
		tEXformula.NewBlankLine();
		return tEXformula.GetFormulasBlock();
	}

	/// <summary>
	/// Builds one HTML string: an introductory sentence with a note in parentheses, a bulleted list
	/// of two untested items (pullout failure and bond strength), a blow-out sentence ending in a
	/// line break, and the splitting-failure sentence.
	/// </summary>
	private string GetMessageAnchorTypeStraight()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(resourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided") + " " + resourceProvider.GetString("RelevantTechnicalProductSpecification"));
		stringBuilder.Append(" (" + resourceProvider.GetString("BasedOn5PercentFractileOfTests") + "):");
		// Each list item joins the failure mode, the anchor category in parentheses and a code
		// reference, separated by " - ".
		string pullOutFailureItem = resourceProvider.GetString("PullOutFailureOfFastener") + " (" + resourceProvider.GetString("ForPostInstalledMechanicalAnchors") + ") - " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.TestsPullOutFailureOfAnchorBolt);
		string bondStrengthItem = resourceProvider.GetString("BondStrengthOfAdhesiveAnchor") + " (" + resourceProvider.GetString("ForPostInstalledBondedAnchors") + ") - " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.TestsBondFailureOfAnchorBolt);
		stringBuilder.Append(FormulasBlock.UlWrapper(FormulasBlock.LiWrapper(pullOutFailureItem) + FormulasBlock.LiWrapper(bondStrengthItem)));
		stringBuilder.Append(resourceProvider.GetString("ConcreteBlowOutFailureIsProvidedOnlyForSpecifiedAnchors") + ".<br/>");
		stringBuilder.Append(resourceProvider.GetString("AnchorsShallSatisfyRequirementsToPrecludeSplittingFailure") + " " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.EC2_4_7_SplittingFailure) + ".");
		return stringBuilder.ToString();
	}
}
