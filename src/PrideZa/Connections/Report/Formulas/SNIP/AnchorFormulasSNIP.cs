/*
 * Builds the report text for the anchor checks whose headers cite SNIP code references: one HTML
 * formula block per check (steel tension and shear, concrete cone, pullout, shear breakout,
 * pryout, stand-off anchors and the tension–shear interactions). Each check method fills a new
 * FormulasBlock in a fixed order: a header, one main equation comparing a resistance from
 * BoltCheckResData with the acting force, a "where" list of symbols whose descriptions can hold
 * nested formula lists, then the explanations, a blank line and the finished block string. The
 * methods only format values already stored on the data object and never evaluate a formula
 * themselves. GetFormulas is the entry point: it hands this generator to FormulaHelper with a
 * TexGenerator, adds detailing, supplementary reinforcement and failure notes, and returns the
 * HTML. The only shared state is the resource provider, which supplies every localized label.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using CI;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections.Generic;
namespace PrideZa.Connections.Report.Formulas.SNIP
{
	/// <summary>
	/// Code-specific implementation of AnchorageFormulasGenerator. Every public override takes the
	/// same BoltCheckResData and returns either a finished block string or an empty string when
	/// that check has nothing to show.
	/// </summary>
	internal class AnchorFormulasSNIP : AnchorageFormulasGenerator
	{
		/// <summary>
		/// Set only in the constructor. Each header, "where" label and symbol description below is
		/// looked up by key through this provider, so a key it does not know changes the report
		/// text only, never the numbers.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;
		/// <summary>
		/// Takes the text provider that every formula method in this class reads its labels from.
		/// </summary>
		public AnchorFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}
		/// <summary>
		/// Shows N_ult,s against the anchor tension N. R_ba gets a nested sub-list (its formula
		/// with the 0.8 factor and R_byn), while the other symbols are single lines.
		/// </summary>
		public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
		{
			// The sign compares resistance with force. A unity check at or below 1 means the
			// resistance is at least the force, so ">=" is shown. For example, 0.8 or exactly 1.0
			// gives ">=", while 1.2 gives "<".
			string htmlRel = ((ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header pairs the localized title with the SNIP tension clause reference; this
			// block style is repeated in every method.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensileRes"), CodeReferences.SNIP.Anchor_Tension);
			// NewEquation takes, in order, the left formula, the resistance value, its unit, the
			// relation, the right-hand label, the force value and its unit. Each value passes
			// through ToStr with a ConverterType so it is shown in the report's units.
			formulasBlock.NewEquation("N_{ult,s} = \\dfrac{A_{sa} \\cdot R_{ba} \\cdot \\gamma_c}{k_0} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, htmlRel, "N =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// The "Where" label is placed before the symbol list. The same resource is lower-cased
			// when it is passed to GetNewFormula for the nested lists.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("A_{sa} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Asa_SNIP"), forceNewLine: false);
			// ToStr(0.8, true) formats the constant factor the same way as the other numbers. The
			// lower-cased "where" passed as the second argument introduces the child list that
			// follows it.
			string rbaFormula = FormulasBlock.GetNewFormula("R_{ba} = " + ToStr(0.8, true) + "\\cdot R_{byn}", explanationsResourceProvider.GetString("Where").ToLower());
			string rbynExplanation = FormulasBlock.GetNewExplanation("R_{byn} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbyn_SNIP"));
			// The nesting pattern used throughout the file is description + Ul(formula +
			// Li(Ul(child explanations))). This renders a formula under the symbol with its own
			// inputs listed one level deeper.
			string rbaDescription = explanationsResourceProvider.GetString("Rba_SNIP") + FormulasBlock.UlWrapper(rbaFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rbynExplanation)));
			// Symbols that carry a nested description use newLineInVisualization: false, while
			// plain one-line symbols use forceNewLine: false.
			formulasBlock.AddNewExplanation("R_{ba} =", ToStr(ctx.Rba_SNIP, ConverterType.Stress), StressUnitStr, rbaDescription, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("k_0 =", ToStr(ctx.CoeffK0SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("CoeffK0SNIP"), forceNewLine: false);
			// γ_c is printed from PhiBoltTensionShear, the same property the shear formulas use
			// for their γ_c.
			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaC_SNIP"), forceNewLine: false);
			// Every method closes with GetExplanations, NewBlankLine and GetFormulasBlock in this
			// order, and returns the block string from the last call.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Group check for concrete cone breakout in tension. The nested lists here go three levels
		/// deep: N_n,c^0 contains h_ef', which contains h_ef, c_max, s_max and an optional
		/// reduction.
		/// </summary>
		public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
		{
			// When the cone check failed, no block is produced. GetFailingInfo separately passes
			// ctx to CommonFormulas.AddMessageThatConeCheckInTensionFailed.
			if (ctx.ConcreteConeCheckInTensionFailed)
			{
				return string.Empty;
			}
			FormulasBlock formulasBlock = new FormulasBlock();
			string htmlRel = ((ctx.UnityCheckConeTensionRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensionBreakoutRes"), CodeReferences.SNIP.Anchor_TensionBreakout);
			// The note text is combined with ListOfAncAnchorIDs, the anchors that form the tension
			// group, and is rendered before the equation.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true);
			// PSIMNCOEF is a placeholder token that is replaced on the next line before the string
			// is used.
			string equationText = "N_{ult,c}= \\dfrac{N_{n,c}^0}{\\gamma_{bt} \\cdot \\gamma_{Nc}} \\cdot \\dfrac{A_{c,N}}{A_{c,N}^0} \\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} PSIMNCOEF =";
			// The ψ_M,N factor appears only when PsiMN is non-zero. With PsiMN = 0 the token is
			// removed and the product ends at ψ_ec,N before "=".
			equationText = equationText.Replace("PSIMNCOEF", (!ctx.PsiMN.IsZero()) ? "\\cdot \\psi_{M,N}" : string.Empty);
			// The resistance is compared with the group tension N_na,g taken from FtAnc, not with
			// the single-anchor force used by the steel and pullout checks.
			formulasBlock.NewEquation(equationText, ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr, htmlRel, "N_{na,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("N_{na,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"), forceNewLine: false);
			// c_cr,N is built once here because it is repeated later in both the A_c,N^0 and the
			// ψ_s,N sub-lists.
			string ccrnExplanation = FormulasBlock.GetNewExplanation("c_{cr,N} = " + ToStr(1.5, true) + "\\cdot h_{ef}' =", ToStr(ctx.EdgeDistanceCcrn, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("cCrN_SNIP"));
			// s_cr,N is built here and appended later inside the ψ_ec,N sub-list, next to the
			// eccentricities.
			string scrnExplanation = FormulasBlock.GetNewExplanation("s_{cr,N}= 2 \\cdot c_{cr,N} =", ToStr(ctx.SpacingScrn, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sCrN_SNIP"));
			string heffExplanation;
			string heffReductionExplanation;
			string heffDescription;
			// IsHeffReduced picks both the formula text (with or without "- h_eff,red") and
			// whether a reduction line exists. The printed h_ef' value is ctx.Heff in both
			// branches.
			if (ctx.IsHeffReduced)
			{
				heffExplanation = FormulasBlock.GetNewExplanation("h_{ef}' = \\text{min}(h_{ef}, \\text{max}(\\dfrac{c_{max}}{c_{cr,N}} \\cdot h_{ef}, \\dfrac{s_{max}}{s_{cr,N}} \\cdot h_{ef})) - h_{eff,red} =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff_SNIP"), explanationsResourceProvider.GetString("Where").ToLower());
				heffReductionExplanation = FormulasBlock.GetNewExplanation("h_{eff,red} =", ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heffReduction"));
			}
			else
			{
				heffExplanation = FormulasBlock.GetNewExplanation("h_{ef}' = \\text{min}(h_{ef}, \\text{max}(\\dfrac{c_{max}}{c_{cr,N}} \\cdot h_{ef}, \\dfrac{s_{max}}{s_{cr,N}} \\cdot h_{ef})) =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff_SNIP"), explanationsResourceProvider.GetString("Where").ToLower());
				// An empty string makes the concatenation below add nothing, so the unreduced case
				// lists only h_ef, c_max and s_max.
				heffReductionExplanation = string.Empty;
			}
			string hefExplanation = FormulasBlock.GetNewExplanation("h_{ef} = ", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Hef_SNIP"));
			string caMaxExplanation = FormulasBlock.GetNewExplanation("c_{max}= ", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("caMax"));
			string sMaxExplanation = FormulasBlock.GetNewExplanation("s_{max}= ", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sMax"));
			// h_ef' becomes one item whose child list holds its inputs. The whole string is later
			// nested under N_n,c^0 rather than added at the top level.
			heffDescription = heffExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefExplanation + caMaxExplanation + sMaxExplanation + heffReductionExplanation));
			// The exponent 1.5 is formatted through ToStr and placed inside the TeX braces, so it
			// follows the same number formatting as the values.
			string nnc0Formula = FormulasBlock.GetNewFormula("N_{n,c}^0 = k_1 \\cdot \\sqrt{R_{b,n}} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}", explanationsResourceProvider.GetString("Where").ToLower());
			string k1Explanation = FormulasBlock.GetNewExplanation("k_1 =", ToStr(ctx.CoeffK1ConeBreakOut, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("coeffK1Nnc0_SNIP"));
			string rbnExplanation = FormulasBlock.GetNewExplanation("R_{b,n}=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbn_SNIP"));
			// The order of the N_n,c^0 sub-list is k_1, then R_b,n, then the h_ef' description
			// with its own nested inputs.
			string nnc0Description = explanationsResourceProvider.GetString("Nnc0_SNIP") + FormulasBlock.UlWrapper(nnc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(k1Explanation + rbnExplanation + heffDescription)));
			// The printed N_n,c^0 value comes from the Nrkc0 property.
			formulasBlock.AddNewExplanation("N_{n,c}^0 =", ToStr(ctx.Nrkc0, ConverterType.Force), ForceUnitStr, nnc0Description, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acn_SNIP"), forceNewLine: false);
			string acn0Formula = FormulasBlock.GetNewFormula("A_{c,N}^0 = s_{cr,N}^2", explanationsResourceProvider.GetString("Where").ToLower());
			string acn0Description = explanationsResourceProvider.GetString("Acn0_SNIP") + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ccrnExplanation)));
			formulasBlock.AddNewExplanation("A_{c,N}^0 =", ToStr(ctx.Acn0, ConverterType.Area), AreaUnitStr, acn0Description, newLineInVisualization: false);
			// ψ_s,N is shown with its constants 0.7 and 0.3 and a cap of 1. Its sub-list gives c
			// (from CaMin) and repeats c_cr,N.
			string psiSnFormula = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\dfrac{c}{c_{cr,N}} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			string cMinExplanation = FormulasBlock.GetNewExplanation("c=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("cMin_SNIP"));
			string psiSnDescription = explanationsResourceProvider.GetString("psiSn_SNIP") + FormulasBlock.UlWrapper(psiSnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(cMinExplanation + ccrnExplanation)));
			formulasBlock.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, ConverterType.Dimensionless), null, psiSnDescription, newLineInVisualization: false);
			// ψ_re,N is shown as 0.5 + h_ef/200 capped at 1. h_ef is rebuilt below with the same
			// content as hefExplanation for its own sub-list.
			string psiRenFormula = FormulasBlock.GetNewFormula("\\psi_{re,N} =" + ToStr(0.5, true) + " + \\dfrac{h_{ef}}{200} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			string psiRenHefExplanation = FormulasBlock.GetNewExplanation("h_{ef} =", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Hef_SNIP"));
			string psiRenDescription = explanationsResourceProvider.GetString("psiRen_SNIP") + FormulasBlock.UlWrapper(psiRenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiRenHefExplanation)));
			formulasBlock.AddNewExplanation("\\psi_{re,N} =", ToStr(ctx.PsiRen, ConverterType.Dimensionless), null, psiRenDescription, newLineInVisualization: false);
			// ψ_ec,N is shown as the product of the x and y factors. Each factor is listed next to
			// its eccentricity, followed by s_cr,N, which both factor formulas divide by.
			string psiEcnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ecx,N} \\cdot \\psi_{ecy,N}", explanationsResourceProvider.GetString("Where").ToLower());
			string psiEcnxExplanation = FormulasBlock.GetNewExplanation("\\psi_{ecx,N} = \\dfrac{1}{1 + \\frac{2 \\cdot e_{x,N}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNx, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("psiEcnX_SNIP"));
			string eNxExplanation = FormulasBlock.GetNewExplanation("e_{x,N} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNx"));
			string psiEcnyExplanation = FormulasBlock.GetNewExplanation("\\psi_{ecy,N} = \\dfrac{1}{1 + \\frac{2 \\cdot e_{y,N}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNy, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("psiEcnY_SNIP"));
			string eNyExplanation = FormulasBlock.GetNewExplanation("e_{y,N} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNy"));
			string psiEcnDescription = explanationsResourceProvider.GetString("psiEcn_SNIP") + FormulasBlock.UlWrapper(psiEcnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiEcnxExplanation + eNxExplanation + psiEcnyExplanation + eNyExplanation + scrnExplanation)));
			formulasBlock.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.Dimensionless), null, psiEcnDescription, newLineInVisualization: false);
			// The two partial factors come last and are plain lines without formulas.
			formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaBt_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{Nc} =", ToStr(ctx.GammaNc_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaNc_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Pullout check of a single anchor head, compared against BoltTensionForce. The A_h
		/// sub-list depends on the anchor plate shape.
		/// </summary>
		public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.UnityCheckConcretePullOutRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferences.SNIP.Anchor_Pullout);
			formulasBlock.NewEquation("N_{ult,p} = \\dfrac{N_{n,p} \\cdot \\psi_c}{\\gamma_{bt} \\ \\gamma_{Np}} =", ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr, htmlRel, "N =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// No lower-cased "where" is passed here, and this formula has no child list under it.
			string nnpFormula = FormulasBlock.GetNewFormula("N_{n,p} \\cdot \\psi_c = k_2 \\cdot A_h \\cdot R_{bn}");
			string nnpDescription = explanationsResourceProvider.GetString("NnpPsiC_SNIP") + FormulasBlock.UlWrapper(nnpFormula);
			formulasBlock.AddNewExplanation("N_{n,p} \\cdot \\psi_c = ", ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr, nnpDescription, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("k_2 =", ToStr(ctx.CoeffK2PullOut, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("CoeffK2PullOut_SNIP"), forceNewLine: false);
			// d_h is shown with its bound ≤ 6·t_h + d through the constrained-explanation variant.
			// Like t_h and d, it uses the BoltSize converter with ThicknessUnitStr.
			string washerSizeExplanation = FormulasBlock.GetNewConstrainedExplanation("d_h =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.BoltSize), ThicknessUnitStr, "\\le 6 \\cdot t_h + d", explanationsResourceProvider.GetString("WasherSize"), explanationsResourceProvider.GetString("Where").ToLower());
			string washerThicknessExplanation = FormulasBlock.GetNewExplanation("t_h \\ge \\frac{d_h - d}{6} =", ToStr(ctx.WasherThickness, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("ThHead"));
			string diameterExplanation = FormulasBlock.GetNewExplanation("d=", ToStr(ctx.ConnectorDiameter, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"));
			// d_h with its children t_h and d forms one nested item. It is used only in the
			// round-plate branch.
			string washerDescription = washerSizeExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(washerThicknessExplanation + diameterExplanation));
			string ahFormula;
			// Starts empty, so an AnchorType other than Round or Rectangle still adds the A_h
			// line, but with no description.
			string ahDescription = string.Empty;
			// Round plate: A_h is shown as the ring area between d_h and the shank d, with the
			// washer sub-list nested beneath it.
			if (ctx.AnchorType == AnchorType.Round)
			{
				ahFormula = FormulasBlock.GetNewFormula("A_h = \\frac{\\pi}{4} \\cdot \\left( d_h^2 - d^2 \\right)", explanationsResourceProvider.GetString("Where").ToLower());
				ahDescription = explanationsResourceProvider.GetString("Ah") + FormulasBlock.UlWrapper(ahFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(washerDescription)));
			}
			else if (ctx.AnchorType == AnchorType.Rectangle)
			{
				// Rectangular plate: the square plate area minus the shank hole. a_wp reads the
				// same AnchorWasherPlateSize but is formatted as a length with LengthUnitStr.
				ahFormula = FormulasBlock.GetNewFormula("A_h = a_{wp}^2 - \\frac{\\pi}{4} \\cdot d^2", explanationsResourceProvider.GetString("Where").ToLower());
				string rectWasherExplanation = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("rectWasherSize"));
				ahDescription = explanationsResourceProvider.GetString("Ah_SNIP") + FormulasBlock.UlWrapper(ahFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rectWasherExplanation + diameterExplanation)));
			}
			// The printed A_h value is ctx.Ah whichever branch built the description.
			formulasBlock.AddNewExplanation("A_h=", ToStr(ctx.Ah, ConverterType.Area), AreaUnitStr, ahDescription, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("R_{bn} =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbn_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaBt_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{Np} =", ToStr(ctx.GammaNp_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaNp_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// The SNIP report has no blowout block; the empty string means nothing is shown for this
		/// check.
		/// </summary>
		public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}
		/// <summary>
		/// Only a Mortar contact type uses the lever-arm shear formula; every other
		/// BasePlateContactType uses the plain steel shear formula.
		/// </summary>
		public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
		{
			if (ctx.BasePlateContactType != BasePlateContactType.Mortar)
			{
				return GetAnchorSteelShearResistanceFormulaDefault(ctx);
			}
			return GetAnchorSteelShearResistanceFormulaLeverArm(ctx);
		}
		/// <summary>
		/// Direct steel shear: R_bs times the gross area A_b (ConnectorGrossArea) times γ_b and
		/// γ_c, compared with V_na.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaDefault(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.UnityCheckShearRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), CodeReferences.SNIP.BoltShear);
			formulasBlock.NewEquation("V_{ult,s} = R_{bs} \\cdot A_b \\cdot \\gamma_b \\cdot \\gamma_c =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, htmlRel, "V_{na} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("R_{bs} =", ToStr(ctx.Rbs_SNIP, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbs"), forceNewLine: false);
			formulasBlock.AddNewExplanation("A_b =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbGross"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_b =", ToStr(ctx.GammaB_ShearSNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaB"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaC"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Shear with a lever arm, used under mortar. The bending capacity M_n,s, reduced by the
		/// tension ratio, is divided by l_s and multiplied by γ_b and γ_c.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaLeverArm(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.UnityCheckShearRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), CodeReferences.SNIP.Anchor_Shear_LeverArm);
			formulasBlock.NewEquation("V_{ult,s} = \\dfrac{M_{n,s}}{l_s} \\cdot \\gamma_b \\cdot \\gamma_c =", ToStr(ctx.BoltShearResistanceAnchorLeverArm, ConverterType.Force), ForceUnitStr, htmlRel, "V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// α_M appears here at the top level and again inside the l_s sub-list, with a
			// different description key there.
			formulasBlock.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("EN_AlphaM"), forceNewLine: false);
			// M_n,s is shown reduced by the tension ratio. For example, N_an = 20 and N_ult,s = 80
			// give a factor of 1 − 0.25 = 0.75 on M_n,s^0.
			string mnsFormula = FormulasBlock.GetNewFormula("M_{n,s} = M_{n,s}^0 \\cdot \\left( 1 - \\frac{N_{an}}{N_{ult,s}} \\right)", explanationsResourceProvider.GetString("Where").ToLower());
			string nanExplanation = FormulasBlock.GetNewExplanation("N_{an} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileForce"));
			string nultExplanation = FormulasBlock.GetNewExplanation("N_{ult,s} = ", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileStrength"));
			string mnsDescription = explanationsResourceProvider.GetString("Mrks") + FormulasBlock.UlWrapper(mnsFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(nanExplanation + nultExplanation)));
			formulasBlock.AddNewExplanation("M_{ns,s} =", ToStr(ctx.MnsSNIP, ConverterType.Bending), MomentUnitStr, mnsDescription, newLineInVisualization: false);
			string mns0Formula = FormulasBlock.GetNewFormula("M_{n,s}^0 =" + ToStr(1.2, true) + "\\cdot W_{el} \\cdot R_{bun}", explanationsResourceProvider.GetString("Where").ToLower());
			// ShearPlaneThread switches W_el between the shank diameter d and d_s. The next line
			// switches the matching diameter line, so both always name the same symbol.
			string welExplanation = FormulasBlock.GetNewExplanation((!ctx.ShearPlaneThread) ? "W_{el} = \\frac{\\pi \\cdot d^3}{32} =" : "W_{el} = \\frac{\\pi \\cdot d_s^3}{32} =", ToStr(ctx.Wel, ConverterType.SectionModulus), Length3UnitStr, explanationsResourceProvider.GetString("Wel"));
			// With the thread in the shear plane, the value comes from ctx.ds; otherwise it comes
			// from ConnectorDiameter. Both use ThicknessUnitStr.
			string diameterExplanation = ((!ctx.ShearPlaneThread) ? FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("dBolt")) : FormulasBlock.GetNewExplanation("d_s = ", ToStr(ctx.ds, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("ds")));
			string rbunExplanation = FormulasBlock.GetNewExplanation("R_{bun} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"));
			string mns0Description = explanationsResourceProvider.GetString("Mrks0") + FormulasBlock.UlWrapper(mns0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(welExplanation + diameterExplanation + rbunExplanation)));
			formulasBlock.AddNewExplanation("M_{n,s}^0 =", ToStr(ctx.Mns0_SNIP, ConverterType.Bending), MomentUnitStr, mns0Description, newLineInVisualization: false);
			// l_s is shown as (0.5·d_nom + t_mortar + 0.5·t_bp)/α_M. The printed value is
			// ctx.LeverArm; this method only displays it.
			string leverArmFormula = FormulasBlock.GetNewFormula("l_s = \\left(" + ToStr(0.5, true) + "\\cdot d_{nom} + t_{mortar} +" + ToStr(0.5, true) + "\\cdot t_{bp} \\right) / \\alpha_M", explanationsResourceProvider.GetString("Where").ToLower());
			string alphaMExplanation = FormulasBlock.GetNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("leverArmA3"));
			string groutExplanation = FormulasBlock.GetNewExplanation("t_{mortar} = ", ToStr(ctx.GroutTh, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("GroutThickness"));
			string basePlateExplanation = FormulasBlock.GetNewExplanation("t_{bp} = ", ToStr(ctx.BasePlateTh, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"));
			string leverArmDescription = explanationsResourceProvider.GetString("leverArmShear") + FormulasBlock.UlWrapper(leverArmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaMExplanation + groutExplanation + basePlateExplanation)));
			// The sub-list gives α_M, the grout thickness and the base plate thickness. It does
			// not include d_nom, which appears in the formula text.
			formulasBlock.AddNewExplanation("l_s =", ToStr(ctx.LeverArm, ConverterType.Length), LengthUnitStr, leverArmDescription, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("\\gamma_b =", ToStr(ctx.GammaB_ShearSNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaB"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaC"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Concrete edge breakout in shear. There is no block when the shear edge check failed or
		/// when the stored resistance is zero, so a zero resistance is never printed as a result.
		/// </summary>
		public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
		{
			if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance.IsZero())
			{
				return string.Empty;
			}
			FormulasBlock formulasBlock = new FormulasBlock();
			string htmlRel = ((ctx.UnityCheckConcreteShearBreakOutRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutRes_EN"), CodeReferences.SNIP.Anchor_ShearBreakout);
			// The note names the anchors of the shear group from ListOfAvcAnchorIDs, the
			// counterpart of the tension group list used above.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("ShearBreakoutGroupCheck_EN"), ctx.ListOfAvcAnchorIDs), true);
			// The equation literal contains a line break and tabs as part of its text. The
			// resistance is compared with the force on the critical segment
			// (CriticalSegmentShearConeBreakoutForce).
			formulasBlock.NewEquation("V_{ult,c} = \\dfrac{V_{n,c}^0}{\\gamma_{bt} \\cdot \\gamma_{Vc}} \\cdot \\dfrac{A_{c,V}}{A_{c,V}^0}\r\n\t\t\t\t\t\t\t\t\t\t\\cdot \\psi_{s,V} \\cdot \\psi_{h,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{\\alpha,V} \\cdot \\psi_{re,V} =", ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr, htmlRel, "V_{na,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("V_{na,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vg"), forceNewLine: false);
			string hefExplanation = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("EmbedmentDepth"));
			string lfExplanation;
			// Only the l_f formula text depends on the diameter: below 0.024 the min(h_ef, 12·d)
			// form is shown, and 0.024 or more shows the form with 8·d and 300 mm. The printed
			// value is ctx.Lf in both cases.
			if (ctx.ConnectorDiameter < 0.024)
			{
				lfExplanation = FormulasBlock.GetNewExplanation("l_f = \\text{min} \\left( h_{ef}, 12 \\cdot d \\right) =", ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf_SNIP"), explanationsResourceProvider.GetString("Where").ToLower());
			}
			else
			{
				lfExplanation = FormulasBlock.GetNewExplanation("l_f = \\text{min} \\left( h_{ef}, \\text{max} \\left( 8 \\cdot d, 300 \\text{mm} \\right) \\right)=", ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf_SNIP"), explanationsResourceProvider.GetString("Where").ToLower());
			}
			// d_nom is reused twice: once under l_f and once directly in the V_Rk,c^0 sub-list.
			string dNomExplanation = FormulasBlock.GetNewExplanation("d_{nom} =", ToStr(ctx.ConnectorDiameter, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("dAncNom"));
			string lfDescription = lfExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefExplanation + dNomExplanation));
			string vnc0Formula = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = k_3 \\cdot d_{nom}^\\alpha \\cdot l_f^\\beta \\cdot \\sqrt{R_{b,n}} \\cdot c_1^{" + ToStr(1.5, true) + "}", explanationsResourceProvider.GetString("Where").ToLower());
			string k3Explanation = FormulasBlock.GetNewExplanation("k_3 =", ToStr(ctx.CoeffK3EdgeFailure_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("coeffK3_SNIP"));
			// α and β are shown with their constants and exponents formatted by ToStr. Their
			// values come from CoeffAlpha and CoeffBeta.
			string alphaExplanation = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{l_f}{c_1} \\right) ^{" + ToStr(0.5, true) + "} =", ToStr(ctx.CoeffAlpha, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("coeffAlpha"));
			string betaExplanation = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{d_{nom}}{c_1} \\right) ^{" + ToStr(0.2, true) + "} =", ToStr(ctx.CoeffBeta, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("coeffBeta"));
			string rbnExplanation = FormulasBlock.GetNewExplanation("R_{b,n} =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbn_SNIP"));
			// When c_1 was reduced, its line carries the max(h/1.5, c_2,max/1.5, s/3) bound under
			// a different description key. The same string is then repeated under A_c,V^0, ψ_s,V,
			// ψ_h,V and ψ_ec,V.
			string c1Explanation = (ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewConstrainedExplanation("c_1=", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, "\\le \\text{max} \\left( \\frac{h}{" + ToStr(1.5, true) + "}, \\frac{c_{2,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)", explanationsResourceProvider.GetString("c1ShearBreakOut")) : FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1ShearBreakOut_SNIP")));
			// The sub-list order follows the formula: k_3, d_nom, α, l_f (with its inputs), β,
			// R_b,n and c_1.
			string vnc0Description = explanationsResourceProvider.GetString("Vnc0_SNIP") + FormulasBlock.UlWrapper(vnc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(k3Explanation + dNomExplanation + alphaExplanation + lfDescription + betaExplanation + rbnExplanation + c1Explanation)));
			formulasBlock.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0, ConverterType.Force), ForceUnitStr, vnc0Description, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acv_SNIP"), forceNewLine: false);
			// A_c,V^0 is shown as 4.5·c_1², and its only child line is c_1.
			string acv0Formula = FormulasBlock.GetNewFormula("A_{c,V}^0 =" + ToStr(4.5, true) + "\\cdot c_1^2", explanationsResourceProvider.GetString("Where").ToLower());
			string acv0Description = explanationsResourceProvider.GetString("Acv0_SNIP") + FormulasBlock.UlWrapper(acv0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Explanation)));
			formulasBlock.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, ConverterType.Area), AreaUnitStr, acv0Description, newLineInVisualization: false);
			string psiSvFormula = FormulasBlock.GetNewFormula("\\psi_{s,V} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\dfrac{c_2}{" + ToStr(1.5, true) + "\\cdot c_1} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			string c2Explanation = FormulasBlock.GetNewExplanation("c_2=", ToStr(ctx.C2, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2_SNIP"));
			// The ψ_s,V inputs always start with c_1 and c_2. The reduced case below appends h,
			// c_2,max and s, the quantities named in the c_1 bound.
			string psiSvExplanations = c1Explanation + c2Explanation;
			string hcExplanation;
			string psiSvDescription;
			string psiHvFormula;
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				hcExplanation = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"));
				string c2MaxExplanation = FormulasBlock.GetNewExplanation("c_{2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2max"));
				string spacingExplanation = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SshearBreakout, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("spacingMaxFastenerGroup"));
				psiSvExplanations = psiSvExplanations + hcExplanation + c2MaxExplanation + spacingExplanation;
			}
			psiSvDescription = explanationsResourceProvider.GetString("psiSv_SNIP") + FormulasBlock.UlWrapper(psiSvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiSvExplanations)));
			formulasBlock.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, ConverterType.Dimensionless), null, psiSvDescription, newLineInVisualization: false);
			// ψ_h,V is shown with a lower limit of 1, unlike the ψ factors above it, which are
			// capped at 1.
			psiHvFormula = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\left( \\dfrac{" + ToStr(1.5, true) + "\\cdot c_1}{h} \\right) ^{" + ToStr(0.5, true) + "} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			// h is rebuilt outside the branch so the ψ_h,V sub-list has it whether or not c_1 was
			// reduced.
			hcExplanation = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"));
			string psiHvDescription = explanationsResourceProvider.GetString("psiHv_SNIP") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hcExplanation + c1Explanation)));
			formulasBlock.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.Dimensionless), null, psiHvDescription, newLineInVisualization: false);
			// ψ_ec,V is listed with the shear eccentricity e_V from EccV and c_1.
			string psiEcvFormula = FormulasBlock.GetNewFormula("\\psi_{ec,V} = \\dfrac{1}{1 + \\frac{2 \\cdot e_V}{3 \\cdot c_1}} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			string eVExplanation = FormulasBlock.GetNewExplanation("e_V =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eV"));
			string psiEcvDescription = explanationsResourceProvider.GetString("psiEcv_SNIP") + FormulasBlock.UlWrapper(psiEcvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(eVExplanation + c1Explanation)));
			formulasBlock.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.Dimensionless), null, psiEcvDescription, newLineInVisualization: false);
			// ψ_α,V is listed with the load angle α_V, formatted with the Angle converter and
			// AngleUnitStr.
			string psiAlphaVFormula = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 + (" + ToStr(0.4, true) + " \\cdot \\sin \\alpha_V)^2}} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			string alphaVExplanation = FormulasBlock.GetNewExplanation("\\alpha_V=", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, explanationsResourceProvider.GetString("alphaVaus"));
			string psiAlphaVDescription = explanationsResourceProvider.GetString("psiAlphaV_SNIP") + FormulasBlock.UlWrapper(psiAlphaVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaVExplanation)));
			formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.Dimensionless), null, psiAlphaVDescription, newLineInVisualization: false);
			// ψ_re,V and the two partial factors are plain lines without a formula sub-list.
			formulasBlock.AddNewExplanation("\\psi_{re,V} =", ToStr(ctx.PsiRev, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("psiRev_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{bt} =", ToStr(ctx.GammaBt_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaBt_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{Vc} =", ToStr(ctx.GammaVc_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaVc_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Group pryout check: k·N_ult,c/γ_V,cp is compared with ShearBreakOutForce. N_ult,c is
		/// printed from NrkcDefault.
		/// </summary>
		public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.UnityCheckPryOutfailureResistanceRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PryoutRes"), CodeReferences.SNIP.Anchor_Pryout);
			// The group note is plain text from PryoutGroupCheck; unlike the cone and shear
			// breakout notes, no anchor IDs are added to it.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("PryoutGroupCheck"), true);
			formulasBlock.NewEquation("V_{ult,cp} = k \\cdot \\dfrac{N_{ult,c}}{\\gamma_{V,cp}} =", ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force), ForceUnitStr, htmlRel, "V_{na,g} =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("V_{na,g} =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vg"), forceNewLine: false);
			formulasBlock.AddNewExplanation("k =", ToStr(ctx.CoeffPryOutK_SNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("coeffKPryOut_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("N_{ult,c} =", ToStr(ctx.NrkcDefault, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NncDefault_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\gamma_{V,cp}=", ToStr(ctx.GammaVcpSNIP, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaVcp_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Combined check of the tension and shear ratios, each raised to the power 1.5.
		/// </summary>
		public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
		{
			// The sign runs the other way from the resistance checks, because the left side here
			// is a utilization compared with 1. For example, 0.9 gives "<=" and 1.1 gives ">".
			string htmlRel = ((ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionTensShear"), CodeReferences.SNIP.Anchor_InteractionConcrete);
			// Both the unit and the right-hand label are null, so the right side is only the
			// formatted 1.0.
			formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShear, ConverterType.Dimensionless), null, htmlRel, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// The value and unit are null, so only the β formula and its description appear. β_N
			// takes the largest of the steel, pullout and cone ratios.
			formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,s}}; \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaN_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,s}}; \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaV_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Stand-off anchor axial tension reuses the anchor steel tension block unchanged.
		/// </summary>
		public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelTensionResistanceFormula(ctx);
		}
		/// <summary>
		/// Axial compression also shows the tension block, with the same N_ult,s formula and
		/// tension unity check.
		/// </summary>
		public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelTensionResistanceFormula(ctx);
		}
		/// <summary>
		/// Stand-off shear always uses the direct steel shear formula and never the mortar
		/// lever-arm variant, whatever the contact type.
		/// </summary>
		public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelShearResistanceFormulaDefault(ctx);
		}
		/// <summary>
		/// Bending of a stand-off anchor: W_n·R_ba·γ_c is compared with the anchor moment. The
		/// header has no code reference argument.
		/// </summary>
		public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.UnityCheckBending <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("StandoffBendingRes"));
			formulasBlock.NewEquation("M_{ult,s} = W_n \\cdot R_{ba} \\cdot \\gamma_c =", ToStr(ctx.MomentResistance, ConverterType.Bending), MomentUnitStr, htmlRel, "M =", ToStr(ctx.BoltMomentForce, ConverterType.Bending), MomentUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// W_n is shown as d_s³/6 with d_s derived from the net area. The printed value is
			// ctx.Wpl.
			string wnFormula = FormulasBlock.GetNewFormula("W_n = \\dfrac{d_s^3}{6}", explanationsResourceProvider.GetString("Where").ToLower());
			string dsExplanation = FormulasBlock.GetNewExplanation("d_s = \\sqrt{\\dfrac{4 \\cdot A_{bn}}{\\pi}} =", ToStr(ctx.ds, ConverterType.BoltSize), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"));
			string wnDescription = explanationsResourceProvider.GetString("Wel") + FormulasBlock.UlWrapper(wnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dsExplanation)));
			formulasBlock.AddNewExplanation("W_n =", ToStr(ctx.Wpl, ConverterType.SectionModulus), Length3UnitStr, wnDescription, newLineInVisualization: false);
			// The R_ba sub-list repeats the one in the steel tension block: 0.8·R_byn with R_byn
			// from ConnectorFy.
			string rbaFormula = FormulasBlock.GetNewFormula("R_{ba} = " + ToStr(0.8, true) + "\\cdot R_{byn}", explanationsResourceProvider.GetString("Where").ToLower());
			string rbynExplanation = FormulasBlock.GetNewExplanation("R_{byn} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Rbyn_SNIP"));
			string rbaDescription = explanationsResourceProvider.GetString("Rba_SNIP") + FormulasBlock.UlWrapper(rbaFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rbynExplanation)));
			formulasBlock.AddNewExplanation("R_{ba} =", ToStr(ctx.Rba_SNIP, ConverterType.Stress), StressUnitStr, rbaDescription, newLineInVisualization: false);
			formulasBlock.AddNewExplanation("\\gamma_c =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Dimensionless), null, explanationsResourceProvider.GetString("GammaC_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Linear interaction N/N_ult,s + M/M_ult,s for stand-off anchors, compared with 1.
		/// </summary>
		public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.InteractionTensionShearSteel <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionOfLoading"));
			formulasBlock.NewEquation("\\frac{N}{N_{ult,s}} + \\frac{M}{M_{ult,s}} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.Dimensionless), null, htmlRel, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// N is printed through Math.Abs, so a compressive force of −15 appears as 15,
			// consistent with the compression case reusing the tension formula.
			formulasBlock.AddNewExplanation("N =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"), forceNewLine: false);
			formulasBlock.AddNewExplanation("N_{ult,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignTensRes"), forceNewLine: false);
			formulasBlock.AddNewExplanation("M =", ToStr(ctx.BoltMomentForce, ConverterType.Bending), MomentUnitStr, explanationsResourceProvider.GetString("DesignMoment"), forceNewLine: false);
			formulasBlock.AddNewExplanation("M_{ult,s} =", ToStr(ctx.MomentResistance, ConverterType.Bending), MomentUnitStr, explanationsResourceProvider.GetString("DesignBendRes"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// No concrete linear interaction block exists for this code; an empty string is returned.
		/// </summary>
		public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}
		/// <summary>
		/// The same β formulas as GetTensionShearInteractionFormula under the same header. Only the
		/// printed value and the sign come from InteractionTensionShearSteel.
		/// </summary>
		public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
		{
			string htmlRel = ((ctx.InteractionTensionShearSteel <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionTensShear"), CodeReferences.SNIP.Anchor_InteractionConcrete);
			formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.Dimensionless), null, htmlRel, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,s}}; \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaN_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,s}}; \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaV_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// The concrete-only interaction leaves out the steel ratios, so β_N and β_V each take the
		/// maximum of two concrete ratios.
		/// </summary>
		public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
		{
			// The sign is chosen from InteractionTensionShearConcrete, the same value the
			// equation prints.
			string htmlRel = ((ctx.InteractionTensionShearConcrete <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearCrt"), CodeReferences.SNIP.Anchor_InteractionConcrete);
			formulasBlock.NewEquation("\\beta_N^{" + ToStr(1.5, true) + "} + \\beta_V^{" + ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Dimensionless), null, htmlRel, null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("\\beta_N = max \\big( \\frac{N_{an}}{N_{ult,p}}; \\frac{N_{an}}{N_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaN_SNIP"), forceNewLine: false);
			formulasBlock.AddNewExplanation("\\beta_V = max \\big( \\frac{V_{an}}{V_{ult,cp}}; \\frac{V_{an}}{V_{ult,c}} \\big)", null, null, explanationsResourceProvider.GetString("betaV_SNIP"), forceNewLine: false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
		/// <summary>
		/// Entry point for the whole anchor report. It builds all blocks through FormulaHelper,
		/// then adds notes, then returns the HTML content.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			// Any other result type, including null (for which "is" is false), throws
			// ArgumentException naming the results parameter.
			if (!(results is BoltCheckResData))
			{
				throw new ArgumentException("Expected BoltCheckResData", "results");
			}
			BoltCheckResData boltCheckResData = (BoltCheckResData)results;
			TexGenerator texGenerator = new TexGenerator();
			// The fully qualified name selects the FormulaHelper in AnchorageCalculationHelpers.
			// This instance is passed so the helper receives these SNIP overrides together with
			// the data and the TexGenerator.
			PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers.FormulaHelper.GenerateAndAppendFormulas(boltCheckResData, texGenerator, this);
			// A detailing message is added only when detailing is not OK and DetailingChecksAnchor
			// is set. A failed status with null checks adds nothing.
			if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksAnchor != null)
			{
				// InitializeDetailingCodeReference comes from the base class and supplies the code
				// reference the message is built with.
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}
			// Supplementary reinforcement info is appended on every call. The base
			// CodeReferenceManager and this generator are passed to it.
			texGenerator.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(boltCheckResData, this, base.CodeReferenceManager, explanationsResourceProvider));
			// This runs after all blocks are built. The failing info is passed to
			// InsertFailingInfoBeforeFormulas, which places it ahead of the formula content.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(boltCheckResData), texGenerator);
			return texGenerator.GetHtmlContent();
		}
		/// <summary>
		/// Collects failure notes in a fixed order: cone in tension, edge in shear, interaction
		/// with another base plate's anchors, then differing anchor types. Each CommonFormulas call
		/// receives the same list and ctx.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			List<string> list = new List<string>();
			CommonFormulas.AddMessageThatConeCheckInTensionFailed(list, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatEdgeCheckInShearFailed(list, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(list, ctx, explanationsResourceProvider);
			// This helper takes an extra argument, which is passed as null here.
			CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(list, ctx, null, explanationsResourceProvider);
			return list;
		}
	}
}
