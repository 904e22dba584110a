/*
 * Builds the report sections for one anchor of an anchorage check under the Australian code
 * references. Each section shows a resistance formula with its symbols and values, and its
 * explanations. Most public formula methods read a BoltCheckResData and fill a new FormulasBlock
 * in the same order: header, main equation comparing the resistance with the design action, a
 * "Where" heading, explanation rows, then GetExplanations, NewBlankLine and GetFormulasBlock.
 * GetFormulas handles a whole result: it casts the input, hands this instance to FormulaHelper to
 * fill a TexGenerator, adds supplementary and detailing descriptions, inserts the not-checked and
 * failing messages, and returns HTML. All text and headers come by key from the one resource
 * provider field.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using ConverterType = SyneLin.Connections.Data.ConverterType;
using PrideZa.ConnectionBasicTypes.Results.Report;
using PrideZa.SteelCommon.Translations;
using SyneLin.Connections.Data;
using AnalysisModelCreatorConnection.GenericCalculators;
using PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers;
using ConModeler.ConnectionPlugIn.Anchorage;
using PrideZa.ConnectionCheck;

namespace PrideZa.Connections.Report.Formulas.AUS
{
#nullable enable
	/// <summary>
	/// Class which provides formulas for anchorage check.
	/// </summary>
	public class AnchorFormulasAUS : AnchorageFormulasGenerator
	{
		/// <summary>
		/// Set only in the constructor and read by every method that emits text. Each header,
		/// "Where" label and explanation is fetched from it by key, so the report language follows
		/// whatever resources it holds.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="AnchorFormulasAUS"/> class.
		/// </summary>
		/// <param name="explanationsResourceProvider">Provides resources for explanation strings.</param>
		public AnchorFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
		{
			// The argument is stored without a null check. A null provider would only surface as a
			// NullReferenceException on the first GetString call inside a formula method.
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <inheritdoc/>
		public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
		{
			// The relationship symbol goes between the resistance and the design action, so the
			// equation reads "resistance >= action" when the check passes. For example,
			// UnityCheckTension 0.75 and exactly 1.0 both give ">=", while 1.3 gives "<".
			string boltTensionUttRelationship = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock anchorTensionResistance = new FormulasBlock();

			// True only when AnchorTensileCalculationAUS equals its type's default value. This one
			// flag picks the code reference key, the phi symbol in the equation and the set of
			// explanation rows below, so all three must change together.
			bool isMortarContactTypeWithNonZeroGrout = ctx.AnchorTensileCalculationAUS == default;

			string anchorTensionResistanceCodeRef = isMortarContactTypeWithNonZeroGrout ? GetCodeReferenceString("Anchor_Tension") : GetCodeReferenceString("BoltTension");
			anchorTensionResistance.NewHeader(explanationsResourceProvider.GetString("TensileRes"), anchorTensionResistanceCodeRef);
			// The two variants differ only in the factor symbol, phi_Ms or plain phi. The numeric
			// result shown is BoltTensionResistance in both cases.
			string anchorTensionResistanceFormula = isMortarContactTypeWithNonZeroGrout ? "\\phi_{Ms} N_{tf} = \\phi_{Ms} \\cdot A_s \\cdot f_{uf} =" :
				 "\\phi N_{tf} = \\phi \\cdot A_s \\cdot f_{uf} =";
			// Arguments run: left-hand formula, resistance value and unit, relationship, action
			// label, action value and unit. The action here is the single anchor's
			// BoltTensionForce.
			anchorTensionResistance.NewEquation(anchorTensionResistanceFormula, ToStr(ctx.BoltTensionResistance, ConverterType.Force),
				ForceUnitStr, boltTensionUttRelationship, "N_{tf}^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			anchorTensionResistance.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);

			if (isMortarContactTypeWithNonZeroGrout)
			{
				// The CRLF and tab run inside the string break the LaTeX source across lines. The
				// 1.4 in the cap is formatted through ToStr so it follows the report's number
				// format rather than being hard-coded text.
				string strMarkdown = "\\phi_{Ms} = \\frac{5 \\cdot f_{yf}}{6 \\cdot f_{uf}}\r\n" +
					"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\\le \\frac{1}{" + ToStr(1.4, true) + "}";

				// The lower-cased "Where" is passed as the trailing text of the formula, so the
				// fyf and fuf rows nested below read as its inputs.
				string phiMsFormula = FormulasBlock.GetNewFormula(strMarkdown, explanationsResourceProvider.GetString("Where").ToLower());
				string fyfExplanation = FormulasBlock.GetNewExplanation("f_{yf} =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fyf"), null, " ", true);
				string fufExplanation = FormulasBlock.GetNewExplanation("f_{uf} =", ToStr(ctx.Fuf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), null, " ", true);
				// The nesting UlWrapper(formula + LiWrapper(UlWrapper(inputs))) is the pattern
				// used throughout this class. It puts the defining formula in a list, with its
				// inputs as a sub-list under it.
				string phiIntroduction = explanationsResourceProvider.GetString("phiMs") + FormulasBlock.UlWrapper(phiMsFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fyfExplanation + fufExplanation)));

				// The value shown is PhiMsTension from the data; the formula text only explains it
				// and nothing is computed here. In this class, rows with a nested formula list
				// pass true for the fifth argument (named addComma here) and plain rows pass
				// false.
				anchorTensionResistance.AddNewExplanation("\\phi_{Ms} =", ToStr(ctx.PhiMsTension, ConverterType.PHI), null, phiIntroduction, addComma: true, isLatex: true);
			}
			else
			{
				// Without the phi_Ms branch, fuf and the plain phi (PhiBoltTensionShear) are each
				// given as a simple row with no derivation.
				anchorTensionResistance.AddNewExplanation("f_{uf} =", ToStr(ctx.Fuf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), false, true);
				anchorTensionResistance.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.PHI), null, explanationsResourceProvider.GetString("PhiTS"), false, true);
			}
			// The tensile area row is shared by both branches. It is added after them so it always
			// appears last in the list.
			anchorTensionResistance.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"), false, true);
			// Every section in this class ends with the same tail: GetExplanations after the last
			// row, then a blank line, then GetFormulasBlock for the string. New rows belong before
			// this call.
			anchorTensionResistance.GetExplanations();
			anchorTensionResistance.NewBlankLine();
			return anchorTensionResistance.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
		{
			// When the cone check in tension failed, the whole section is skipped and an empty
			// string is returned. GetFailingInfo is where the failed-check messages for the report
			// are gathered.
			if (ctx.ConcreteConeCheckInTensionFailed)
			{
				return string.Empty;
			}
			FormulasBlock coneTensionBreakout = new FormulasBlock();
			// Compares the cone breakout utilisation, not the steel one. For example, 0.98 gives
			// ">=" between the group resistance and the group action.
			string boltTensionUttRelationship = ctx.UnityCheckConeTensionRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			coneTensionBreakout.NewHeader(explanationsResourceProvider.GetString("TensionBreakoutRes"), CodeReferences.AUS.Anchor_TensionBreakout);
			// The note names the anchors in ListOfAncAnchorIDs, so the reader sees which anchors
			// share this group check.
			coneTensionBreakout.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true, EquationPart.Header5);
			// The psi_M,N factor appears in the equation only when the contact type is not a gap.
			// The same CalculatorUtil test gates its explanation row further down, so the two
			// conditions must stay identical.
			string pullOutMcFormula = CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType)
				? string.Empty : "\\cdot \\psi_{M,N}";
			// The action here is FtAnc, the group tension labelled N_tf,g, not the single anchor's
			// tension used in the steel and pullout checks.
			coneTensionBreakout.NewEquation("\\phi_{Mc} N_{Rk,c} = \\phi_{Mc} \\cdot N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{A_{c,N}^0}\r\n" +
					"\t\t\t\t\t\t\t\t\t\t\\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} " + pullOutMcFormula + " ="
					, ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr, boltTensionUttRelationship, "N_{tf,g}^* =",
					ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);

			coneTensionBreakout.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			coneTensionBreakout.AddNewExplanation("\\phi_{Mc} =", ToStr(ctx.PhiMc, ConverterType.PHI), null, explanationsResourceProvider.GetString("phiMc"), false, true);
			coneTensionBreakout.AddNewExplanation("N_{tf,g}^* =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"), false, true);

			// Despite its name, this separator is a single space. It is passed to every nested
			// explanation in this method.
			const string comma = " ";
			// Built once with ctx.Heff and reused under A_c,N^0, psi_s,N, psi_re,N, psi_ec,N and
			// psi_M,N, so all of them show the same effective depth.
			string hefExpl = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff"), null, comma, true);

			string hefFormula;
			string heffRedExpl;
			// With a reduced depth, the formula uses s_max and subtracts h_eff,red, and a
			// reduction row is built. Otherwise the formula uses s, and heffRedExpl stays empty so
			// the concatenation below adds nothing.
			if (ctx.IsHeffReduced)
			{
				hefFormula = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(" +
					"\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{max}}{3})) - h_{eff,red} =",
					ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower(), comma, true);
				heffRedExpl = FormulasBlock.GetNewExplanation("h_{eff,red} =", ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heffReduction"), null, comma, true);
			}
			else
			{
				hefFormula = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(" +
					"\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3})) =",
					ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower(), comma, true);
				heffRedExpl = string.Empty;
			}

			// These three input rows are listed under h_ef in both branches. Only the reduction
			// row depends on IsHeffReduced.
			string hembExpl = FormulasBlock.GetNewExplanation("h_{emb}= ", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("EmbedmentDepth"), null, comma, true);
			string caMaxExpl = FormulasBlock.GetNewExplanation("c_{a,max}= ", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("caMax"), null, comma, true);
			string sMaxExpl = FormulasBlock.GetNewExplanation("s_{max}= ", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sMax"), null, comma, true);

			// The h_ef formula row is followed by its input sub-list. The whole block is then
			// nested once more under N_Rk,c^0, three list levels deep.
			string hefIntroExpl = hefFormula + // h_ef
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper( // list of the inputs
					hembExpl +	                                 // h_emb
					caMaxExpl +	                                 // c_a,max
					sMaxExpl +	                                 // s_max
					heffRedExpl));                               // h_eff_red

			// The 1.5 exponent goes through ToStr so it is formatted like the other numbers in the
			// report.
			string nrkc0Formula = FormulasBlock.GetNewFormula(
				"N_{Rk,c}^0 = k_1 \\cdot \\sqrt{f_c'} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}",
				explanationsResourceProvider.GetString("Where").ToLower());

			string k1Expl = FormulasBlock.GetNewExplanation("k_1=", ToStr(ctx.CoeffK1ConeBreakOut, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffK1Nrkc"), null, comma, true);
			string fcExpl = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, comma, true);
			// List order is k_1, f_c', then the complete h_ef block with its own inputs.
			string nrkc0Introduction = explanationsResourceProvider.GetString("Nrkc") + FormulasBlock.UlWrapper(nrkc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(k1Expl + fcExpl + hefIntroExpl)));
			// The displayed basic resistance is ctx.Nrkc0. The nested formula is explanation only,
			// so the numbers in the data must already match it.
			coneTensionBreakout.AddNewExplanation("N_{Rk,c}^0 =", ToStr(ctx.Nrkc0, ConverterType.Force), ForceUnitStr,
				nrkc0Introduction, true, true);

			coneTensionBreakout.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acn"), false, true);
			// For example, h_ef = 100 gives A_c,N^0 = (3·100)^2 = 90000 in squared length units.
			// The value shown, though, is ctx.Acn0 from the data.
			var acn0Formula = FormulasBlock.GetNewFormula(@"A_{c,N}^0 = \left( 3 \cdot h_{ef}  \right)^2", explanationsResourceProvider.GetString("Where").ToLower());
			string acn0Intro = explanationsResourceProvider.GetString("Acn0") + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefExpl)));
			coneTensionBreakout.AddNewExplanation(@"A_{c,N}^0 =", ToStr(ctx.Acn0, ConverterType.Area), AreaUnitStr, acn0Intro, true, true);

			// A string.Format template in which doubled braces produce literal LaTeX braces. With
			// "s", 0.7, 0.3, "c", 1.5 it yields \psi_{s,N} =0.7+0.3\cdot \frac{c}{1.5\cdot h_{ef}}
			// \le 1, with the numbers as ToStr renders them.
			const string psiElementFormulaFormat = "\\psi_{{{0},N}} =" + "{1}" + "+" + "{2}" + 
				"\\cdot \\frac{{{3}}}{{" + "{4}" + "\\cdot h_{{ef}}}}"+ " \\le 1";
			string psiSnFormula = FormulasBlock.GetNewFormula(string.Format(psiElementFormulaFormat, "s", ToStr(0.7, true), ToStr(0.3, true), "c", ToStr(1.5, true)), explanationsResourceProvider.GetString("Where").ToLower());
			// The c in the psi_s,N formula is the minimum edge distance CaMin.
			string psiSnExpl = FormulasBlock.GetNewExplanation(@"c=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Cmin"), null, comma, true);
			string psiSnIntro = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiSnExpl + hefExpl)));
			coneTensionBreakout.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, ConverterType.PHI), null, psiSnIntro, true, true);

			// For example, h_ef = 100 gives 0.5 + 100/200 = 1.0. A larger h_ef would exceed 1,
			// which the formula caps at 1.
			var psiRenFormula = FormulasBlock.GetNewFormula(@"\psi_{re,N} =" + ToStr(0.5, true) + @" + \frac{h_{ef}}{200} \le 1", explanationsResourceProvider.GetString("Where").ToLower());
			string psiRenIntro = explanationsResourceProvider.GetString("psiRen") + FormulasBlock.UlWrapper(psiRenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefExpl)));
			coneTensionBreakout.AddNewExplanation(@"\psi_{re,N} =", ToStr(ctx.PsiRen, ConverterType.PHI), null, psiRenIntro, true, true);

			// The eccentricity factor is the product of two directional factors, each listed with
			// its own eccentricity. For example, e_x,N = 150 and h_ef = 100 give 1/(1 + 300/300) =
			// 0.5, and a zero eccentricity gives 1.
			var psiEcNFormula = FormulasBlock.GetNewFormula(@"\psi_{ec,N} = \psi_{ecx,N} \cdot \psi_{ecy,N}", explanationsResourceProvider.GetString("Where").ToLower());
			var psiEcNx = FormulasBlock.GetNewExplanation(@"\psi_{ecx,N} = \frac{1}{1 + \frac{2 \cdot e_{x,N}}{3 \cdot h_{ef}}} =",
				ToStr(ctx.PsiEcNx, ConverterType.PHI), null, explanationsResourceProvider.GetString("psiEcnX"), null, comma, true);
			var exNExpl = FormulasBlock.GetNewExplanation(@"e_{x,N} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNx"), null, comma, true);
			var psiEcNy = FormulasBlock.GetNewExplanation(@"\psi_{ecy,N} = \frac{1}{1 + \frac{2 \cdot e_{y,N}}{3 \cdot h_{ef}}} =",
				ToStr(ctx.PsiEcNy, ConverterType.PHI), null, explanationsResourceProvider.GetString("psiEcnY"), null, comma, true);
			var eyNExpl = FormulasBlock.GetNewExplanation(@"e_{y,N} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNy"), null, comma, true);
			// List order is psi_ecx, e_x, psi_ecy, e_y, then h_ef. The resource key psiEcn_AUS is
			// shared with the blowout section.
			string psiEcNIntro = explanationsResourceProvider.GetString("psiEcn_AUS") + FormulasBlock.UlWrapper(psiEcNFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiEcNx + exNExpl + psiEcNy + eyNExpl + hefExpl)));
			coneTensionBreakout.AddNewExplanation(@"\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.PHI), null, psiEcNIntro, true, true);

			// Must match the condition that added psi_M,N to the main equation above. Otherwise
			// the equation and its explanations would disagree.
			if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
			{
				// For example, z = 150 and h_ef = 100 give 2 − 300/300 = 1, the lowest value the
				// formula permits.
				var psiMNFormula = FormulasBlock.GetNewFormula(@"\psi_{M,N} = 2 - \frac{2 \cdot z}{3 \cdot h_{ef}} \ge 1", explanationsResourceProvider.GetString("Where").ToLower());
				var leverArm = FormulasBlock.GetNewExplanation(@"z =", ToStr(ctx.LeverArm, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("leverArm"), null, comma, true);
				string psiMNIntro = explanationsResourceProvider.GetString("psiMN") + FormulasBlock.UlWrapper(psiMNFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(leverArm + hefExpl)));
				coneTensionBreakout.AddNewExplanation(@"\psi_{M,N} =", ToStr(ctx.PsiMN, ConverterType.PHI), null, psiMNIntro, true, true);
			}

			coneTensionBreakout.GetExplanations();
			coneTensionBreakout.NewBlankLine();

			return coneTensionBreakout.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
		{
			// Pullout compares against the single anchor's BoltTensionForce, unlike the group
			// force used for cone breakout.
			string boltTensionUttRelationship = ctx.UnityCheckConcretePullOutRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock concretePullOut = new FormulasBlock();

			concretePullOut.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferences.AUS.Anchor_Pullout);
			concretePullOut.NewEquation("\\phi_{Mc} N_{Rk,p} = \\phi_{Mc} \\cdot k_1 \\cdot A_h \\cdot f_c'" +
					" =", ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr, boltTensionUttRelationship, "N_{tf}^* =",
					ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			concretePullOut.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			concretePullOut.AddNewExplanation("\\phi_{Mc} =", ToStr(ctx.PhiMc, ConverterType.PHI), null, explanationsResourceProvider.GetString("phiMc"), false, true);
			concretePullOut.AddNewExplanation("k_1 =", ToStr(ctx.CoeffK1PullOut, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffK1NRkp"), false, true);

			// The head diameter is shown with its upper limit. For example, t_h = 10 and d = 20
			// limit d_h to 6·10 + 20 = 80.
			string whExpl = FormulasBlock.GetNewConstrainedExplanation("d_h =", 
				ToStr(ctx.AnchorWasherPlateSize, ConverterType.ThicknessMM), ThicknessUnitStr, 
				"\\le 6 \\cdot t_h + d", explanationsResourceProvider.GetString("WasherSize"), explanationsResourceProvider.GetString("Where").ToLower()," ");
			string thExpl = FormulasBlock.GetNewExplanation("t_h \\ge \\frac{d_h - d}{6} =", 
				ToStr(ctx.WasherThickness, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ThHead"), null, " ", true);
			string dExpl = FormulasBlock.GetNewExplanation("d=", 
				ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, " ", true);
			// The d_h row is followed by its inputs t_h and d. This block is nested under A_h only
			// in the straight headed case.
			string whFormulaWrapper = whExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(thExpl + dExpl));

			// Anchor types other than StraightHeaded and FlatPlate keep both strings empty, so
			// their A_h row carries a value but no explanation text.
			string ahExplData = string.Empty;
			string washerSizeFormula = string.Empty;
			if (ctx.AnchorType == AnchorType.StraightHeaded)
			{
				// Annular bearing area of the head. For example, d_h = 40 and d = 20 give
				// π/4·(1600 − 400) ≈ 942.5.
				washerSizeFormula = FormulasBlock.GetNewFormula(
					"A_h = \\frac{\\pi}{4} \\cdot \\left( d_h^2 - d^2 \\right)", explanationsResourceProvider.GetString("Where").ToLower());
				ahExplData = explanationsResourceProvider.GetString("Ah") + FormulasBlock.UlWrapper(washerSizeFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(whFormulaWrapper)));
			}
			else if (ctx.AnchorType == AnchorType.FlatPlate)
			{
				// Square plate area minus the shank. For example, a_wp = 50 and d = 20 give 2500 −
				// 314.2 ≈ 2185.8. The same AnchorWasherPlateSize is shown here with the Length
				// converter but as d_h with ThicknessMM.
				washerSizeFormula = FormulasBlock.GetNewFormula(
					@"A_h = a_{wp}^2 - \frac{\pi}{4} \cdot d^2", explanationsResourceProvider.GetString("Where").ToLower());
				string awp = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("rectWasherSize"), null, " ", true);
				ahExplData = explanationsResourceProvider.GetString("Ah") + FormulasBlock.UlWrapper(washerSizeFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(awp + dExpl)));
			}
			// The value is ctx.Ah whichever branch ran; only the explanation text depends on the
			// anchor type.
			concretePullOut.AddNewExplanation("A_h=", ToStr(ctx.Ah, ConverterType.Area), AreaUnitStr,
				ahExplData, true, true);
			concretePullOut.AddNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), false, true);
			concretePullOut.GetExplanations();

			concretePullOut.NewBlankLine();

			return concretePullOut.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
		{

			FormulasBlock concreteBlowout = new FormulasBlock();
			// The header is added before the applicability test, so a skipped blowout check still
			// gets a titled section.
			concreteBlowout.NewHeader(explanationsResourceProvider.GetString("BlowoutRes"), CodeReferences.AUS.Anchor_Blowout);

			// The check is reported as not performed when the blowout list is null or does not
			// contain this anchor's Id. The null test comes first, so short-circuiting prevents
			// Contains being called on null. This branch ends with two blank lines instead of one.
			if (ctx.ListOfBlowOutAnchorIDs == null || !ctx.ListOfBlowOutAnchorIDs.Contains(ctx.Id))
			{
				concreteBlowout.NewPlainHtml(explanationsResourceProvider.GetString("BlowOutCheckNotPerformedInfo"), true, EquationPart.Header5);
				concreteBlowout.GetExplanations();
				concreteBlowout.NewBlankLine( 2 );
				return concreteBlowout.GetFormulasBlock();
			}

			// Uses the edge-failure utilisation. The action shown is the group value FtBlowOut.
			string boltTensionUttRelationship = ctx.UnityCheckConcreteEdgefailureRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			concreteBlowout.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("BlowOutGroupCheck"), ctx.ListOfBlowOutAnchorIDs), true, EquationPart.Header5);
			concreteBlowout.NewEquation("\\phi_{Mc} N_{Rk,cb} = \\phi_{Mc} \\cdot N_{Rk,cb}^0 \\cdot \\frac{A_{c,Nb}}{A_{c,Nb}^0}\r\n" +
					"\t\t\t\t\t\t\t\t\t\t\\cdot \\psi_{s,Nb} \\cdot \\psi_{g,Nb} \\cdot \\psi_{ec,Nb} ="
					, ToStr(ctx.ConcreteEdgeFailureResistance, ConverterType.Force), ForceUnitStr, boltTensionUttRelationship, "N_{tf,g}^* =",
					ToStr(ctx.FtBlowOut, ConverterType.Force), ForceUnitStr);
			concreteBlowout.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			concreteBlowout.AddNewExplanation("\\phi_{Mc} =", ToStr(ctx.PhiMc, ConverterType.PHI), null, explanationsResourceProvider.GetString("phiMc"), false, true);
			concreteBlowout.AddNewExplanation("N_{tf,g}^* =", ToStr(ctx.FtBlowOut, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"), false, true);

			const string comma = " ";
			// Same washer rows as in the pullout section. The blowout version feeds them into a
			// labelled A_h row rather than a separate formula.
			string whExpl = FormulasBlock.GetNewConstrainedExplanation("d_h =",
				ToStr(ctx.AnchorWasherPlateSize, ConverterType.ThicknessMM), ThicknessUnitStr,
				"\\le 6 \\cdot t_h + d", explanationsResourceProvider.GetString("WasherSize"), explanationsResourceProvider.GetString("Where").ToLower(), " ");
			string thExpl = FormulasBlock.GetNewExplanation("t_h \\ge \\frac{d_h - d}{6} =",
				ToStr(ctx.WasherThickness, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ThHead"), null, comma, true);
			string dExpl = FormulasBlock.GetNewExplanation("d=",
				ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, comma, true);
			string whFormulaWrapper = whExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(thExpl + dExpl));

			// In this method the A_h formula ends with "=" because it becomes the label of a
			// valued row. The variable washerSizeFormula holds that row's explanation text, not a
			// formula.
			string ahFormula = string.Empty;
			string washerSizeFormula = string.Empty;
			if (ctx.AnchorType == AnchorType.StraightHeaded)
			{
				ahFormula = @"A_h = \frac{\pi}{4} \cdot \left( d_h^2 - d^2 \right) =";
				washerSizeFormula = explanationsResourceProvider.GetString("Ah") + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(whFormulaWrapper));

			}
			else if (ctx.AnchorType == AnchorType.FlatPlate)
			{
				ahFormula = @"A_h = a_{wp}^2 - \frac{\pi}{4} \cdot d^2 =";
				string awp = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("rectWasherSize"), null, comma, true);
				washerSizeFormula = explanationsResourceProvider.GetString("Ah") + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(awp + dExpl));
			}

			var nrkc0Formula = FormulasBlock.GetNewFormula(
				"N_{Rk,c}^0 = k_5 \\cdot c_1 \\cdot \\sqrt{A_h} \\cdot \\sqrt{f_c'}", explanationsResourceProvider.GetString("Where").ToLower());
			string k5Expl = FormulasBlock.GetNewExplanation("k_5=", ToStr(ctx.CoeffK5, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffK5Nrkcb"), null, comma, true);
			// Built once and reused under N_Rk,cb^0, A_c,Nb^0, psi_s,Nb, psi_g,Nb and psi_ec,Nb,
			// so all of them show the same C1blowOut.
			string c1Expl = FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1blowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1"), null, comma, true);
			// Uses the A_h formula as label, ctx.Ah as value and the washer explanation as text.
			// For other anchor types the label and text are both empty.
			string ah0Expl = FormulasBlock.GetNewExplanation(ahFormula, ToStr(ctx.Ah, ConverterType.Area), AreaUnitStr, washerSizeFormula, null, comma, true);
			string fcExpl = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, comma, true);
			string nrkcb0Introduction = explanationsResourceProvider.GetString("Nrkcb0") + FormulasBlock.UlWrapper(nrkc0Formula + FormulasBlock.LiWrapper(
				FormulasBlock.UlWrapper(k5Expl + c1Expl + ah0Expl + fcExpl)));
			concreteBlowout.AddNewExplanation("N_{Rk,cb}^0 =", ToStr(ctx.Nrkcb0, ConverterType.Force), ForceUnitStr,
				nrkcb0Introduction, true, true);

			concreteBlowout.AddNewExplanation("A_{c,Nb} =", ToStr(ctx.Acnb, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Ancb"), false, true);
			// For example, c_1 = 100 gives A_c,Nb^0 = (4·100)^2 = 160000.
			var acnb0Formula = FormulasBlock.GetNewFormula(@"A_{c,Nb}^0 = \left( 4 \cdot c_1  \right)^2", explanationsResourceProvider.GetString("Where").ToLower());
			string acnb0Intro = explanationsResourceProvider.GetString("Ancb0") + FormulasBlock.UlWrapper(acnb0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Expl)));
			concreteBlowout.AddNewExplanation(@"A_{c,Nb}^0 =", ToStr(ctx.Acnb0, ConverterType.Area), AreaUnitStr, acnb0Intro, true, true);

			// For example, c_2 = 100 and c_1 = 100 give 0.7 + 0.3·100/200 = 0.85.
			var psiSnbFormula = FormulasBlock.GetNewFormula(@"\psi_{s,N} =" + ToStr(0.7, true) +
			"+" + ToStr(0.3, true) +  "\\cdot \\frac{c_2}{2 \\cdot c_1} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			var c2Expl = FormulasBlock.GetNewExplanation(@"c_2=", ToStr(ctx.C2blowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2"), null, comma, true);
			string psiSnbIntro = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Expl + c2Expl)));
			concreteBlowout.AddNewExplanation("\\psi_{s,Nb} =", ToStr(ctx.PsiSnb, ConverterType.PHI), null, psiSnbIntro, true, true);

			// For example, n = 4, s_2 = 200 and c_1 = 100 give 2 + (1 − 2)·0.5 = 1.5. With n = 1
			// the factor is exactly 1.
			var psiGnbFormula = FormulasBlock.GetNewFormula(
				"\\psi_{g,Nb} = \\sqrt{n} + \\left( 1 - \\sqrt{n} \\right)\r\n" +
				"\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\\cdot \\frac{s_2}{4 \\cdot c_1} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			// n is formatted with the FactorN converter, unlike the PHI converter used for the
			// other factors.
			var nExpl = FormulasBlock.GetNewExplanation(@"n=", ToStr(ctx.NblowOut, ConverterType.FactorN), null, explanationsResourceProvider.GetString("nBlowOut"), null, comma, true);
			var sExpl = FormulasBlock.GetNewExplanation(@"s_2=", ToStr(ctx.SblowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sMax"), null, comma, true);
			string psiGnbIntro = explanationsResourceProvider.GetString("psiGnb") + FormulasBlock.UlWrapper(psiGnbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(nExpl + sExpl + c1Expl)));
			concreteBlowout.AddNewExplanation("\\psi_{g,Nb} =", ToStr(ctx.PsiGnb, ConverterType.PHI), null, psiGnbIntro, true, true);

			// For example, e_N = 200 and c_1 = 100 give 1/(1 + 400/400) = 0.5.
			var psiEcNbFormula = FormulasBlock.GetNewFormula(@"\psi_{ec,Nb} = \frac{1}{1 + " +
				@"\frac{2 \cdot e_N}{4 \cdot c_1}} \le 1", explanationsResourceProvider.GetString("Where").ToLower());
			var veExpl = FormulasBlock.GetNewExplanation(@"e_N =", ToStr(ctx.EccNb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eN"), null, comma, true);
			string psiEcNIntro = explanationsResourceProvider.GetString("psiEcn_AUS") + FormulasBlock.UlWrapper(psiEcNbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(veExpl + c1Expl)));
			concreteBlowout.AddNewExplanation(@"\psi_{ec,Nb} =", ToStr(ctx.PsiEcnb, ConverterType.PHI), null, psiEcNIntro, true, true);

			concreteBlowout.GetExplanations();
			concreteBlowout.NewBlankLine();

			return concreteBlowout.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
		{
			// A BasePlateContactType of Nil takes the lever-arm variant; every other contact type
			// takes the default formula.
			if (ctx.BasePlateContactType != BasePlateContactType.Nil)
			{
				return GetAnchorSteelShearResistanceFormulaDefault(ctx);
			}
			return GetAnchorSteelShearResistanceFormulaLeverArm(ctx);
		}

		private string GetAnchorSteelShearResistanceFormulaDefault(BoltCheckResData ctx)
		{
			string boltShearRelationship = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock boltSteelShearResistance = new FormulasBlock();
			boltSteelShearResistance.NewHeader(explanationsResourceProvider.GetString("ShearRes"), CodeReferences.AUS.Anchor_Shear);
			// The area symbol in the equation and the area row added at the end both follow
			// ShearPlaneThread, so they always name the same area.
			string boltShearAreaSymbol = ctx.ShearPlaneThread ? "A_c" : "A_o";
			// The a_v variant is used only when the thread is in the shear plane and Fuf is at
			// least 8.4e8 in the units the data stores. Otherwise the plain formula follows.
			if (ctx.ShearPlaneThread && ctx.Fuf >= 8.4e8)
			{
				boltSteelShearResistance.NewEquation("\\phi_{Ms} V_{Rk,s} = \\phi_{Ms} \\cdot a_{v} \\cdot" + ToStr(0.62, true) +
					"\\cdot f_{uf} \\cdot " + boltShearAreaSymbol + " =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, boltShearRelationship, "V^* =",
					ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
				boltSteelShearResistance.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
				// The a_v value is the literal text "5 / 6" rather than a ToStr-formatted number.
				boltSteelShearResistance.AddNewExplanation("a_{v} =", "5 / 6", null, explanationsResourceProvider.GetString("AvExplanation"), false, true);
				// The phi_Ms explanation comes from GetPhiMsShear, which the lever-arm variant
				// also uses, so both show the same derivation.
				boltSteelShearResistance.AddNewExplanation("\\phi_{Ms} =", ToStr(ctx.PhiMsShear, ConverterType.PHI), null, GetPhiMsShear(ctx), addComma: true, isLatex: true);
			}
			else
			{
				boltSteelShearResistance.NewEquation("\\phi_{Ms} V_{Rk,s} = \\phi_{Ms} \\cdot" + ToStr(0.62, true) +
					"\\cdot f_{uf} \\cdot " + boltShearAreaSymbol + " =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, boltShearRelationship, "V^* =",
					ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
				boltSteelShearResistance.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
				boltSteelShearResistance.AddNewExplanation("\\phi_{Ms} =", ToStr(ctx.PhiMsShear, ConverterType.PHI), null, GetPhiMsShear(ctx), true, true);
			}

			// Thread in the shear plane shows the core area; otherwise the shank gross area is
			// shown.
			if (ctx.ShearPlaneThread)
			{
				boltSteelShearResistance.AddNewExplanation("A_c =", ToStr(ctx.ConnectorCoreArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("CoreArea"), false, true);
			}
			else
			{
				boltSteelShearResistance.AddNewExplanation("A_o =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("ShankArea"), false, true);
			}
			boltSteelShearResistance.GetExplanations();

			boltSteelShearResistance.NewBlankLine();

			return boltSteelShearResistance.GetFormulasBlock();
		}


		/// <summary>
		/// Used for the Nil contact type. The equation divides the reduced bending resistance by
		/// the lever arm, and the value shown is BoltShearResistanceAnchorLeverArm.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaLeverArm(BoltCheckResData ctx)
		{
			string boltShearRelationship = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock boltSteelShearResistance = new FormulasBlock();
			boltSteelShearResistance.NewHeader(explanationsResourceProvider.GetString("ShearRes"), CodeReferences.AUS.Anchor_Shear_LeverArm);

			boltSteelShearResistance.NewEquation("\\phi_{Ms} V_{Rk,s,M} = \\phi_{Ms} \\cdot \\frac{\\alpha_M \\cdot M_{Rk,s}}{l_a} ="
				, ToStr(ctx.BoltShearResistanceAnchorLeverArm, ConverterType.Force), ForceUnitStr, boltShearRelationship, "V^* =",
				ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			boltSteelShearResistance.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			boltSteelShearResistance.AddNewExplanation("\\phi_{Ms} =", ToStr(ctx.PhiMsShear, ConverterType.PHI), null, GetPhiMsShear(ctx), addComma: true, isLatex: true);
			boltSteelShearResistance.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.PHI), null, explanationsResourceProvider.GetString("EN_AlphaM"), false, true);


			// Bending resistance reduced by the tension utilisation. For example, M^0 = 100, N^* =
			// 20 and phi N = 80 give 100·(1 − 0.25) = 75. Its inputs are the same tension values
			// shown in the tension section.
			string mrksExpl = FormulasBlock.GetNewFormula(@"M_{Rk,s} = M_{Rk,s}^0 \cdot \left( 1 - \frac{N^*}{\phi_{Ms} N_{Rk,s}} \right)", explanationsResourceProvider.GetString("Where").ToLower());
			string nRkSteelUttExpl = FormulasBlock.GetNewExplanation(@"N^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileForce"), null, " ", true);
			string nRkSteelExpl = FormulasBlock.GetNewExplanation(@"\phi_{Ms} N_{Rk,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileStrength"), null, " ", true);
			string mrksExplText = explanationsResourceProvider.GetString("Mrks") + FormulasBlock.UlWrapper(mrksExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(nRkSteelUttExpl + nRkSteelExpl)));
			boltSteelShearResistance.AddNewExplanation("M_{Rk,s} =", ToStr(ctx.Mrks, ConverterType.Moment), MomentUnitStr, mrksExplText, true, true);

			string welFormula, dExpl;
			// The elastic modulus uses the nominal diameter when the thread is not in the shear
			// plane and d_s when it is. The bending section makes the same choice with the same
			// flag.
			if (!ctx.ShearPlaneThread)
			{
				// For example, d = 20 gives π·8000/32 ≈ 785.4.
				welFormula = FormulasBlock.GetNewFormula(@"W_{el} = \frac{\pi \space \cdot \space d^3}{32}", explanationsResourceProvider.GetString("Where").ToLower());
				dExpl = FormulasBlock.GetNewExplanation(@"d = ", ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("dBolt"), null, " ", true);
			}
			else
			{
				welFormula = FormulasBlock.GetNewFormula(@"W_{el} = \frac{\pi \space \cdot \space d_s^3}{32}", explanationsResourceProvider.GetString("Where").ToLower());
				dExpl = FormulasBlock.GetNewExplanation(@"d_s = ", ToStr(ctx.ds, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null, " ", true);
			}
			string welExplText = explanationsResourceProvider.GetString("Wel") + FormulasBlock.UlWrapper(welFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dExpl)));

			// The W_el row, with its own formula and diameter list, is nested under M_Rk,s^0,
			// giving three list levels.
			string mrks0Expl = FormulasBlock.GetNewFormula(@"M_{Rk,s}^0 =" + ToStr(1.2, true) + @"\cdot W_{el} \cdot f_{uf}", explanationsResourceProvider.GetString("Where").ToLower());
			string welExpl = FormulasBlock.GetNewExplanation(@"W_{el} =", ToStr(ctx.Wel, ConverterType.Length3), Length3UnitStr, welExplText, null, " ", true);
			string mrks0ExplText = explanationsResourceProvider.GetString("Mrks0") + FormulasBlock.UlWrapper(mrks0Expl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(welExpl)));
			boltSteelShearResistance.AddNewExplanation("M_{Rk,s}^0 =", ToStr(ctx.Mrks0, ConverterType.Moment), MomentUnitStr, mrks0ExplText, true, true);

			// For example, t_g = 30 and t_fix = 20 give e_1 = 30 + 10 = 40.
			string e1Formula = FormulasBlock.GetNewFormula(@"e_1 = t_g + \frac{t_{fix}}{2}", explanationsResourceProvider.GetString("Where").ToLower());
			string e1Expl1 = FormulasBlock.GetNewExplanation(@"t_g = ", ToStr(ctx.GroutTh, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("GroutThickness"), null, " ", true);
			string e1Expl2 = FormulasBlock.GetNewExplanation(@"t_{fix} = ", ToStr(ctx.BasePlateTh, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"), null, " ", true);
			string e1ExplText = explanationsResourceProvider.GetString("leverArmE1") + FormulasBlock.UlWrapper(e1Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(e1Expl1 + e1Expl2)));

			// For example, d = 20 gives a_3 = 10, and with e_1 = 40, l_a = 50. The value shown is
			// ctx.LeverArmShear, with a_3 and e_1 taken from their own fields.
			string lapFormula = FormulasBlock.GetNewFormula(@"l_a = a_3 + e_1", explanationsResourceProvider.GetString("Where").ToLower());
			string a3Expl = FormulasBlock.GetNewExplanation(@"a_3 =" + ToStr(0.5, true) + @"\cdot d =", ToStr(ctx.LeverArmA3, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("leverArmA3"), null, " ", true);
			string e1Expl = FormulasBlock.GetNewExplanation(@"e_1 =", ToStr(ctx.LeverArmE1, ConverterType.Length), LengthUnitStr, e1ExplText, null, " ", true);
			string lapExplText = explanationsResourceProvider.GetString("leverArmShear") + FormulasBlock.UlWrapper(lapFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(a3Expl + e1Expl)));
			boltSteelShearResistance.AddNewExplanation("l_a =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, lapExplText, true, true);


			boltSteelShearResistance.GetExplanations();
			boltSteelShearResistance.NewBlankLine();
			return boltSteelShearResistance.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the explanation text for phi_Ms in both shear variants. The GenericCalculatorAUS
		/// test on fyf and fuf chooses between the ratio formula capped at 0.8 and the fixed 2/3,
		/// which gets no "where" text. Both choices list fyf and fuf; for example, 640/800 gives
		/// 0.8.
		/// </summary>
		private string GetPhiMsShear(BoltCheckResData ctx)
		{
			string phiMsText;
			if (GenericCalculatorAUS.UseCalculatedSafetyFactorForAnchorShearResistance(ctx.Fyf, ctx.Fuf))
			{
				phiMsText = FormulasBlock.GetNewFormula("\\phi_{Ms} = \\frac{f_{yf}}{f_{uf}} \\le" + ToStr(0.8, true), explanationsResourceProvider.GetString("Where").ToLower());
			}
			else
			{
				phiMsText = FormulasBlock.GetNewFormula("\\phi_{Ms} = \\frac{2}{3}", null);
			}

			string fyfExpl = FormulasBlock.GetNewExplanation("f_{yf} =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fyf"), null, " ", true);
			string fyuExpl = FormulasBlock.GetNewExplanation("f_{uf} =", ToStr(ctx.Fuf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), null, " ", true);
			string phimsText = explanationsResourceProvider.GetString("phiMs") + FormulasBlock.UlWrapper(phiMsText + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fyfExpl + fyuExpl)));
			return phimsText;
		}

		/// <inheritdoc/>
		public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
		{
			// Skips the section when the shear cone check failed or the resistance equals exactly
			// zero (a direct double comparison), returning an empty string.
			if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance == 0)
			{
				return string.Empty;
			}

			FormulasBlock concreteShearBreakout = new FormulasBlock();
			string boltShearRelationship = ctx.UnityCheckConcreteShearBreakOutRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			concreteShearBreakout.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutRes_AUS"), CodeReferences.AUS.Anchor_ShearBreakout);
			concreteShearBreakout.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("ShearBreakoutGroupCheck_AUS"), ctx.ListOfAvcAnchorIDs),
				true, EquationPart.Header5);
			// The action is CriticalSegmentShearConeBreakoutForce, which is repeated as the
			// V_f,g^* row below.
			concreteShearBreakout.NewEquation("\\phi_{Mc} V_{Rk,c} = \\phi_{Mc} \\cdot V_{Rk,c}^0 \\cdot \\frac{A_{c,V}}{A_{c,V}^0}\r\n" +
					"\t\t\t\t\t\t\t\t\t\t\\cdot \\psi_{s,V} \\cdot \\psi_{h,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{\\alpha,V}" +
					" \\cdot \\psi_{re,V} ="
					, ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr,
					boltShearRelationship, "V_{f,g}^* =",
					ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);

			concreteShearBreakout.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			concreteShearBreakout.AddNewExplanation("\\phi_{Mc} =", ToStr(ctx.PhiMc, ConverterType.PHI), null, explanationsResourceProvider.GetString("phiMc"), false, true);
			concreteShearBreakout.AddNewExplanation("V_{f,g}^* =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vg"), false, true);

			const string comma = " ";
			// In this method the h_ef row shows ctx.Hemb, whereas the tension cone section shows
			// ctx.Heff.
			string hefExpl = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("heff"), null, comma, true);

			string lfFormula;
			// The diameter is compared with 0.024 in the units the data stores. Only the formula
			// text of l_f changes; the value shown is ctx.Lf in both cases.
			if (ctx.ConnectorDiameter < 0.024)
			{
				lfFormula = FormulasBlock.GetNewExplanation(@"l_f = \text{min} \left( h_{ef}, 12 \cdot d \right) =", ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf"), explanationsResourceProvider.GetString("Where").ToLower(), comma, true);
			}
			else
			{
				lfFormula = FormulasBlock.GetNewExplanation(@"l_f = \text{min} \left( h_{ef}, \text{max} \left( 8 \cdot d, 300 \text{mm} \right) \right)=", ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf"), explanationsResourceProvider.GetString("Where").ToLower(), comma, true);
			}

			string dExpl = FormulasBlock.GetNewExplanation("d=", ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("dAnc"), null, comma, true);
			string lfExpl = lfFormula + // l_f
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper( // list
					hefExpl + // h_ef
					dExpl)); // d

			string vrkc0Formula = FormulasBlock.GetNewFormula(
				"V_{Rk,c}^0 = k_9 \\cdot d^\\alpha \\cdot l_f^\\beta \\cdot \\sqrt{f_c'} \\cdot c_1^{" + ToStr(1.5, true) + "}"
				, explanationsResourceProvider.GetString("Where").ToLower());
			string k9Expl = FormulasBlock.GetNewExplanation("k_9=", ToStr(ctx.CoeffK9, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffK9"), null, comma, true);
			// The alpha and beta labels carry their formulas and the computed values CoeffAlpha
			// and CoeffBeta. For example, l_f = c_1 gives alpha = 0.10·1 = 0.10.
			string alphaExpl = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.10, true) + "\\cdot \\left( \\frac{l_f}{c_1} \\right) ^{" + ToStr(0.5, true) + "} =", ToStr(ctx.CoeffAlpha, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffAlpha"), null, comma, true);
			string betaExpl = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.10, true) + "\\cdot \\left( \\frac{d}{c_1} \\right) ^{" + ToStr(0.20, true) + "} =", ToStr(ctx.CoeffBeta, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffBeta"), null, comma, true);
			string fcExpl = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, comma, true);
			// When IsCa1ReducedInAvcCalculation is set, c_1 is shown with its limit max(h/1.5,
			// c_2/1.5, s/3); otherwise as a plain row. The result is reused under A_c,V^0,
			// psi_s,V, psi_h,V and psi_ec,V.
			string c1Expl = ctx.IsCa1ReducedInAvcCalculation ? FormulasBlock.GetNewConstrainedExplanation("c_1=",
				ToStr(ctx.C1, ConverterType.Length), LengthUnitStr,
				"\\le \\text{max} \\left( \\frac{h}{" + ToStr(1.5, true) + "}, \\frac{c_2}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)",
				explanationsResourceProvider.GetString("c1ShearBreakOut"), null, " ") :
				FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1ShearBreakOut"), null, comma, true);
			// List order is k_9, d, alpha, the l_f block with its inputs, beta, f_c', then c_1.
			string vrkc0Introduction = explanationsResourceProvider.GetString("Vrkc0") + FormulasBlock.UlWrapper(vrkc0Formula + FormulasBlock.LiWrapper(
				FormulasBlock.UlWrapper(k9Expl + dExpl + alphaExpl + lfExpl + betaExpl + fcExpl + c1Expl)));
			concreteShearBreakout.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0, ConverterType.Force), ForceUnitStr,
				vrkc0Introduction, true, true);

			concreteShearBreakout.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acv"), false, true);
			// For example, c_1 = 100 gives A_c,V^0 = 4.5·10000 = 45000.
			var acv0Formula = FormulasBlock.GetNewFormula(@"A_{c,V}^0 =" + ToStr(4.5, true) + @"\cdot c_1^2", explanationsResourceProvider.GetString("Where").ToLower());
			string acv0Intro = explanationsResourceProvider.GetString("Acv0") + FormulasBlock.UlWrapper(acv0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Expl)));
			concreteShearBreakout.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, ConverterType.Area), AreaUnitStr, acv0Intro, true, true);

			// Same doubled-brace technique as the tension template. With "s", 0.7, 0.3, "c_2", 1.5
			// it yields \psi_{s,V} =0.7+0.3\cdot \frac{c_2}{1.5\cdot c_1} \le 1; for example, c_2
			// = 75 and c_1 = 100 give 0.85.
			const string psiVFormulaFormat = "\\psi_{{{0},V}} =" + "{1}" + "+" + "{2}" +
				"\\cdot \\frac{{{3}}}{{" + "{4}" + "\\cdot c_1}}" + " \\le 1";
			string psiSvFormula = FormulasBlock.GetNewFormula(string.Format(psiVFormulaFormat, "s", ToStr(0.7, true), ToStr(0.3, true), "c_2", ToStr(1.5, true)), explanationsResourceProvider.GetString("Where").ToLower());
			var c2Expl = FormulasBlock.GetNewExplanation(@"c_2=", ToStr(ctx.C2, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2"), null, comma, true);
			string psiSnIntro = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Expl + c2Expl)));
			concreteShearBreakout.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, ConverterType.PHI), null, psiSnIntro, true, true);

			// The two placeholder tokens are swapped for ToStr output by Replace, so the LaTeX
			// braces need no doubling as string.Format would require. For example, c_1 = 100 and h
			// = 100 give (1.5)^0.5 ≈ 1.22.
			const string phPsiVFormula = @"\psi_{h,V} = \left( \frac{" + "111MAGICSTRING" + @"\cdot c_1}{h} \right) ^{"
				+ "111MAGICNUMBER" + @"} \ge 1";
			var psiHvFormula = FormulasBlock.GetNewFormula(
				phPsiVFormula
				.Replace("111MAGICSTRING", ToStr(1.5, true))
				.Replace("111MAGICNUMBER", ToStr(0.5, true)),
				explanationsResourceProvider.GetString("Where").ToLower());
			var hExpl = FormulasBlock.GetNewExplanation(@"h=", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"), null, comma, true);
			string psiHvIntro = explanationsResourceProvider.GetString("psiHv") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hExpl + c1Expl)));
			concreteShearBreakout.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.PHI), null, psiHvIntro, true, true);

			// For example, e_V = 150 and c_1 = 100 give 1/(1 + 300/300) = 0.5.
			var psiEcVFormula = FormulasBlock.GetNewFormula(@"\psi_{ec,V} = \frac{1}{1 + " +
				@"\frac{2 \cdot e_V}{3 \cdot c_1}} \le 1", explanationsResourceProvider.GetString("Where").ToLower());
			var veExpl = FormulasBlock.GetNewExplanation(@"e_V =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eV"), null, comma, true);
			string psiEcvIntro = explanationsResourceProvider.GetString("psiEcv") + FormulasBlock.UlWrapper(psiEcVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(veExpl + c1Expl)));
			concreteShearBreakout.AddNewExplanation(@"\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.PHI), null, psiEcvIntro, true, true);

			// For example, alpha_V = 0 gives 1 and alpha_V = 90 degrees gives sqrt(1/0.25) = 2.
			// The angle is shown with the Angle converter.
			var psiPhiVFormula = FormulasBlock.GetNewFormula(@"\psi_{\alpha,V} = \sqrt{\frac{1}{(\cos \alpha_V)^2 + " +
				@"(" + ToStr(0.5, true) + @" \cdot \sin \alpha_V)^2}} \ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			var alphaVExpl = FormulasBlock.GetNewExplanation(@"\alpha_V=", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, explanationsResourceProvider.GetString("alphaVaus"), null, comma, true);
			string psiPhiVIntro = explanationsResourceProvider.GetString("psiAlphaV") + FormulasBlock.UlWrapper(psiPhiVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaVExpl)));
			concreteShearBreakout.AddNewExplanation(@"\psi_{\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.PHI), null, psiPhiVIntro, true, true);

			// psi_re,V is listed as a plain value with its description and no formula.
			concreteShearBreakout.AddNewExplanation(@"\psi_{re,V} =", ToStr(ctx.PsiRev, ConverterType.PHI), null, explanationsResourceProvider.GetString("psiRev"), false, true);

			concreteShearBreakout.GetExplanations();
			concreteShearBreakout.NewBlankLine();

			return concreteShearBreakout.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
		{
			// Pryout compares its resistance with ShearBreakOutForce. The group note here is a
			// fixed resource text without an anchor ID list.
			string boltShearRelationship = ctx.UnityCheckPryOutfailureResistanceRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock concretePryOut = new FormulasBlock();

			concretePryOut.NewHeader(explanationsResourceProvider.GetString("PryoutRes"), CodeReferences.AUS.Anchor_Pryout);
			concretePryOut.NewPlainHtml(explanationsResourceProvider.GetString("PryoutGroupCheck"), true, EquationPart.Header5);

			// The N_Rk,c used here is shown from NrkcDefault, not from the Nrkc0 value of the
			// tension cone section.
			concretePryOut.NewEquation("\\phi_{Mc} V_{Rk,cp} = \\phi_{Mc} \\cdot k_8 \\cdot N_{Rk,c}" + " ="
				, ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force), ForceUnitStr, boltShearRelationship, "V_f^* =",
				ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);
			concretePryOut.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			concretePryOut.AddNewExplanation("\\phi_{Mc} =", ToStr(ctx.PhiMc, ConverterType.PHI), null, explanationsResourceProvider.GetString("phiMc"), false, true);
			concretePryOut.AddNewExplanation("k_8 =", ToStr(ctx.CoeffK8, ConverterType.PHI), null, explanationsResourceProvider.GetString("coeffK8"), false, true);
			concretePryOut.AddNewExplanation("N_{Rk,c} =", ToStr(ctx.NrkcDefault, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NrkcDefault"), false, true);

			concretePryOut.GetExplanations();
			concretePryOut.NewBlankLine();

			return concretePryOut.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
		{
			// Returns an empty string, so this override contributes no section.
			return string.Empty;
		}

		/// <inheritdoc/>
		public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
		{
			// Standoff tension uses the yield strength Fyf, not fuf as in the anchor steel check,
			// with the same UnityCheckTension relationship.
			string uttRelationship = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock standoffAnchorTensileCapacity = new FormulasBlock();
			standoffAnchorTensileCapacity.NewHeader(explanationsResourceProvider.GetString("StandoffTensileRes"), CodeReferences.AUS.StandOffTension);
			standoffAnchorTensileCapacity.NewEquation("\\phi N_t = \\phi \\cdot A_s \\cdot f_y =",
					ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, uttRelationship, "N_{tf}^* =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);

			standoffAnchorTensileCapacity.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			standoffAnchorTensileCapacity.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.PHI), null, explanationsResourceProvider.GetString("phi"), false, true);
			standoffAnchorTensileCapacity.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"), false, true);
			standoffAnchorTensileCapacity.AddNewExplanation("f_y =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);
			standoffAnchorTensileCapacity.GetExplanations();

			standoffAnchorTensileCapacity.NewBlankLine();

			return standoffAnchorTensileCapacity.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
		{
			string uttRelationship = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock standoffAnchorCompressiveCapacity = new FormulasBlock();
			standoffAnchorCompressiveCapacity.NewHeader(explanationsResourceProvider.GetString("StandoffCompressiveRes"), CodeReferences.AUS.StandOffCompression);
			// The action is the absolute value of BoltTensionForce, so a compressive −12 is
			// displayed as 12 against phi N_c.
			standoffAnchorCompressiveCapacity.NewEquation("\\phi N_c =",
					ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, uttRelationship, "N^* =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr);

			standoffAnchorCompressiveCapacity.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			standoffAnchorCompressiveCapacity.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.PHI), null, explanationsResourceProvider.GetString("phi"), false, true);
			// For example, alpha_c = 0.8 and N_s = 100 give N_c = min(80, 100) = 80.
			standoffAnchorCompressiveCapacity.AddNewExplanation("N_c = \\text{min} \\left( \\alpha_c \\cdot N_s, N_s \\right) =", ToStr(ctx.Nc, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nc"), false, true);

			var nsFormula = FormulasBlock.GetNewFormula(@"N_s = k_f \cdot A_s \cdot f_y", explanationsResourceProvider.GetString("Where").ToLower());
			var kfExpl = FormulasBlock.GetNewExplanation(@"k_f =", ToStr(ctx.CoeffKf, ConverterType.PHI), null, explanationsResourceProvider.GetString("FactorKf"), null, " ", true);
			var asExpl = FormulasBlock.GetNewExplanation(@"A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("As"), null, " ", true);
			var fyExpl = FormulasBlock.GetNewExplanation(@"f_y =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"), null, " ", true);
			string nsExplData = explanationsResourceProvider.GetString("psiEcv") + FormulasBlock.UlWrapper(nsFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(kfExpl + asExpl + fyExpl)));
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"N_s =", ToStr(ctx.Ns, ConverterType.Force), ForceUnitStr, nsExplData, true, true);

			// The following rows run from result to inputs: alpha_c needs xi and lambda, xi needs
			// eta, eta needs lambda, lambda needs lambda_n and alpha_a·alpha_b, and lambda_n needs
			// l_e, r, k_f and f_y.
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\alpha_c = \xi \cdot \left( 1 - \sqrt{1 - \left( \frac{90}{\xi \cdot \lambda} \right)^2} \right) =", ToStr(ctx.FactorAlphaC, ConverterType.PHI), null, explanationsResourceProvider.GetString("alphaC"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\xi = \frac{\frac{\lambda}{90} + 1 + \eta}{2 \cdot \frac{\lambda}{90}} =", ToStr(ctx.FactorKsi, ConverterType.PHI), null, explanationsResourceProvider.GetString("ksi"), false, true);

			// For example, lambda = 50 gives 0.00326·36.5 ≈ 0.119. The coefficient is formatted
			// with false as the second ToStr argument, unlike the other constants.
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\eta =" + ToStr(0.00326, false) + @"\cdot \left(\lambda -" + ToStr(13.5, true) + @"\right) =", ToStr(ctx.FactorEta, ConverterType.PHI), null, explanationsResourceProvider.GetString("eta"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\lambda = \lambda_n + \alpha_a \cdot \alpha_b =", ToStr(ctx.lambda, ConverterType.PHI), null, explanationsResourceProvider.GetString("lambda"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\lambda_n = \frac{l_e}{r} \cdot \sqrt{k_f} \cdot \sqrt{\frac{f_y}{250}} =", ToStr(ctx.lambdaN, ConverterType.PHI), null, explanationsResourceProvider.GetString("lambdaN"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"l_e = 2 \cdot l =", ToStr(ctx.le, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("effLen"), false, true);

			// For example, l_gap = 30, d = 20 and t_p = 20 give l = 30 + 10 + 10 = 50, so l_e =
			// 100. The value shown for l is ctx.StandOffGap.
			var lFormula = FormulasBlock.GetNewFormula(@"l = l_{gap} + \frac{d}{2} + \frac{t_p}{2}", explanationsResourceProvider.GetString("Where").ToLower());
			var lgapExpl = FormulasBlock.GetNewExplanation(@"l_{gap} =", ToStr(ctx.Lgap, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("StandOffGap"), null, " ", true);
			var dExpl = FormulasBlock.GetNewExplanation(@"d =", ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("dAnc"), null, " ", true);
			var tpExpl = FormulasBlock.GetNewExplanation(@"t_p =", ToStr(ctx.BasePlateTh, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"), null, " ", true);
			string lExplData = explanationsResourceProvider.GetString("StandOffLength") + FormulasBlock.UlWrapper(lFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(lgapExpl + dExpl + tpExpl)));
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"l =", ToStr(ctx.StandOffGap, ConverterType.Length), LengthUnitStr, lExplData, true, true);

			// For example, d_s = 20 gives I_s ≈ 7854 and A_s ≈ 314.2, so r = sqrt(25) = 5, a
			// quarter of d_s.
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"r = \sqrt{\frac{I_s}{A_s}} =", ToStr(ctx.r, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("rGyration"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"I_s = \frac{\pi \cdot d_s^4}{64} =", ToStr(ctx.Is, ConverterType.Length4), Length4UnitStr, explanationsResourceProvider.GetString("I"), false, true);

			standoffAnchorCompressiveCapacity.AddNewExplanation(@"d_s = \sqrt{\frac{4 \cdot A_s}{\pi}} =", ToStr(ctx.ds, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), false, true);

			// For example, lambda_n = 13.5 makes the numerator zero, so alpha_a = 0.
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\alpha_a = \frac{2100 \cdot \left( \lambda_n -" +
				ToStr(13.5, true) + @"\right)}{\lambda_n^2 -" + ToStr(15.3, true) + @"\lambda_n + 2050} =", ToStr(ctx.FactorAlphaA, ConverterType.PHI), null, explanationsResourceProvider.GetString("FactorAlphaA"), false, true);
			// alpha_b is a fixed 0.50 shown as text, not read from the data.
			standoffAnchorCompressiveCapacity.AddNewExplanation(@"\alpha_b =", ToStr(0.50, true), null, explanationsResourceProvider.GetString("FactorAlphaB"), false, true);
			standoffAnchorCompressiveCapacity.GetExplanations();

			standoffAnchorCompressiveCapacity.NewBlankLine();

			return standoffAnchorCompressiveCapacity.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
		{
			// Standoff shear reuses BoltShearResistanceAnchor as its value, with
			// UnityCheckShearRes choosing the relationship.
			string uttRelationship = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock standoffAnchorShearCapacity = new FormulasBlock();
			standoffAnchorShearCapacity.NewHeader(explanationsResourceProvider.GetString("StandoffShearRes"), CodeReferences.AUS.StandOffShear);
			standoffAnchorShearCapacity.NewEquation("\\phi V_w = \\phi \\cdot" + ToStr(0.6, true) +
				"\\cdot f_y \\cdot A_w =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, uttRelationship, "V^* =",
				ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);

			standoffAnchorShearCapacity.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			standoffAnchorShearCapacity.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.PHI), null, explanationsResourceProvider.GetString("phi"), false, true);
			standoffAnchorShearCapacity.AddNewExplanation("f_y =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);

			// For example, A_s = 245 gives A_w = 0.844·245 ≈ 206.8.
			string awFormula = FormulasBlock.GetNewFormula("A_w =" + ToStr(0.844, true) + "\\cdot A_s", explanationsResourceProvider.GetString("Where").ToLower());
			string asExpl = FormulasBlock.GetNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("As"), null, " ", true);

			string awIntroduction = explanationsResourceProvider.GetString("Aw_AUS") + FormulasBlock.UlWrapper(awFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(asExpl)));

			standoffAnchorShearCapacity.AddNewExplanation("A_w =", ToStr(ctx.Aw, ConverterType.Area), AreaUnitStr, awIntroduction, true, true);
			standoffAnchorShearCapacity.GetExplanations();

			standoffAnchorShearCapacity.NewBlankLine();

			return standoffAnchorShearCapacity.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
		{
			// For example, d = 20 gives S ≈ 1333.3 and Z ≈ 785.4, so Z_e = min(1333.3, 1178.1) =
			// 1178.1.
			string uttRelationship = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock standoffAnchorBendingCapacity = new FormulasBlock();
			standoffAnchorBendingCapacity.NewHeader(explanationsResourceProvider.GetString("StandoffBendingRes"), CodeReferences.AUS.StandOffBending);

			standoffAnchorBendingCapacity.NewEquation("\\phi M_s = \\phi \\cdot f_y \\cdot Z_e ="
				, ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, uttRelationship, "M^* =",
				ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr);

			standoffAnchorBendingCapacity.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			standoffAnchorBendingCapacity.AddNewExplanation("\\phi =", ToStr(ctx.PhiBoltTensionShear, ConverterType.PHI), null, explanationsResourceProvider.GetString("phi"), false, true);
			standoffAnchorBendingCapacity.AddNewExplanation("f_y =", ToStr(ctx.Fyf, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);

			string zeFormula = FormulasBlock.GetNewFormula(@"Z_e = \text{min} \left( S," +
				ToStr(1.5, true) + @"\cdot Z \right)", explanationsResourceProvider.GetString("Where").ToLower());
			string sExpl, zExpl, dExpl;

			// The same ShearPlaneThread choice as the lever-arm W_el: nominal d when false, d_s
			// when true. The text changes, while S and Z always come from the data.
			if (!ctx.ShearPlaneThread)
			{
				sExpl = FormulasBlock.GetNewExplanation(@"S = \frac{d^3}{6} =", ToStr(ctx.S, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Smodulus"), null, " ", true);
				zExpl = FormulasBlock.GetNewExplanation(@"Z = \frac{\pi \space \cdot \space d^3}{32} =", ToStr(ctx.Z, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Z"), null, " ", true);
				dExpl = FormulasBlock.GetNewExplanation(@"d = ", ToStr(ctx.ConnectorDiameter, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("dAnc"), null, " ", true);
			}
			else
			{
				sExpl = FormulasBlock.GetNewExplanation(@"S = \frac{d_s^3}{6} =", ToStr(ctx.S, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Smodulus"), null, " ", true);
				zExpl = FormulasBlock.GetNewExplanation(@"Z = \frac{\pi \space \cdot \space d_s^3}{32} =", ToStr(ctx.Z, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Z"), null, " ", true);
				dExpl = FormulasBlock.GetNewExplanation(@"d_s = ", ToStr(ctx.ds, ConverterType.ThicknessMM), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null, " ", true);
			}
			string zeExplText = explanationsResourceProvider.GetString("ZeModulus") + FormulasBlock.UlWrapper(zeFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(sExpl + zExpl + dExpl)));
			standoffAnchorBendingCapacity.AddNewExplanation("Z_e =", ToStr(ctx.Ze, ConverterType.Length3), Length3UnitStr, zeExplText, true, true);
			standoffAnchorBendingCapacity.GetExplanations();

			standoffAnchorBendingCapacity.NewBlankLine();

			return standoffAnchorBendingCapacity.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetFormulas(IBaseCheckResData results)
		{
			// Pattern matching fails for a null input as well as for another result type, so both
			// throw ArgumentException.
			if (!(results is BoltCheckResData ctx))
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));

			TexGenerator formulasBlock = new TexGenerator();
			// This instance is passed to the helper, which fills formulasBlock with the formula
			// sections for ctx.
			FormulaHelper.GenerateAndAppendFormulas(ctx, formulasBlock, this);

			// The supplementary reinforcement description is added for every result, before any
			// detailing message.
			formulasBlock.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(ctx, this,
				CodeReferenceManager, explanationsResourceProvider));

			// The detailing message is added only when the detailing status is not OK and anchor
			// detailing data exists.
			if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksAnchor != null)
			{
				formulasBlock.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx,
					InitializeDetailingCodeReference(),
					explanationsResourceProvider));
			}

			// Called first for the not-checked messages and then for the failing ones. Their final
			// relative position follows from how the helper inserts.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetNotCheckedMessages(ctx), formulasBlock);
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), formulasBlock);

			return formulasBlock.GetHtmlContent();
		}

		/// <summary>
		/// Each CommonFormulas helper receives the same list and ctx and may add its own message.
		/// The list comes back empty when none applies.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			var messages = new List<string>();

			CommonFormulas.AddMessageThatConeCheckInTensionFailed(messages, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatEdgeCheckInShearFailed(messages, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(messages, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(messages, ctx, null, explanationsResourceProvider);

			return messages;
		}

		/// <inheritdoc/>
		public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
		{
			// Utilisation is compared with 1.0, so the sense is reversed from the resistance
			// checks. For example, 0.92 gives "0.92 <= 1.0" and 1.05 gives ">".
			string uttRelationship = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock standoffAnchorSteelInteraction = new FormulasBlock();
			standoffAnchorSteelInteraction.NewHeader(explanationsResourceProvider.GetString("InteractionOfLoading"), CodeReferences.AUS.StandOffLinearInteractionSteel);

			// Only a strictly positive force uses the tension form with phi N_t. Zero or negative
			// uses the compression form with phi N_c, and both show the force as an absolute
			// value, so −15 appears as 15.
			if (ctx.BoltTensionForce > 0)
			{
				// The (string)null cast gives the last null argument a type for the NewEquation
				// call, and the null unit and label leave the right side as the bare 1.0.
				standoffAnchorSteelInteraction.NewEquation("\\frac{N_{tf}^*}{\\phi N_{t}} + \\frac{M^*}{\\phi M_s}"
				+ " =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.PHI), null, uttRelationship,
				null, ToStr(1.0, true), (string)null);

				standoffAnchorSteelInteraction.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
				standoffAnchorSteelInteraction.AddNewExplanation("N_{tf}^* =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("\\phi N_{t} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignTensRes"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("M^* =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("Mf"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("\\phi M_s =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("Mr"), false, true);
			}
			else
			{
				standoffAnchorSteelInteraction.NewEquation("\\frac{N^*}{\\phi N_c} + \\frac{M^*}{\\phi M_s}"
				+ " =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.PHI), null, uttRelationship,
				null, ToStr(1.0, true), (string)null);

				standoffAnchorSteelInteraction.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
				standoffAnchorSteelInteraction.AddNewExplanation("N^* =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignCompForce"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("\\phi N_c =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignCompRes"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("M^* =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("Mf"), false, true);
				standoffAnchorSteelInteraction.AddNewExplanation("\\phi M_s =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("Mr"), false, true);
			}
			standoffAnchorSteelInteraction.GetExplanations();

			standoffAnchorSteelInteraction.NewBlankLine();

			return standoffAnchorSteelInteraction.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
		{
			// Returns an empty string, so no standoff concrete interaction section is produced.
			return string.Empty;
		}

		/// <inheritdoc/>
		public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
		{
			string uttRelationship = ctx.InteractionTensionShearSteelBasic <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock boltSteelInteraction = new FormulasBlock();
			boltSteelInteraction.NewHeader(explanationsResourceProvider.GetString("CombinedTensShearSteel"), CodeReferences.AUS.Anchor_InteractionSteel);
			// For mortar contact with non-zero grout, an explanatory note replaces the equation.
			// That branch adds its own blank line before the common tail adds another.
			if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(
				ctx.BasePlateContactType, ctx.GroutTh))
			{
				boltSteelInteraction.NewPlainHtml(explanationsResourceProvider.GetString("SteelInteractionNotRequiredInCaseOfShearLoadWithLeverArm") + " "
					+ explanationsResourceProvider.GetString("ItIsCoveredByShearLoadWithLeverArmEquation"), true, EquationPart.Header5);
				boltSteelInteraction.NewBlankLine();
			}
			else
			{
				// For example, N ratio 0.6 and V ratio 0.6 give 0.36 + 0.36 = 0.72, shown as "<="
				// 1.0.
				boltSteelInteraction.NewEquation("\\left( \\frac{N^*}{\\phi_{Ms} N_{Rk,s}} \\right) ^2 + \\left( \\frac{V^*}{\\phi_{Ms} V_{Rk,s}} \\right) ^2"
					+ " =", ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.PHI), null, uttRelationship,
					null, ToStr(1.0, true), (string)null);

				boltSteelInteraction.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
				boltSteelInteraction.AddNewExplanation("N^* =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"), false, true);
				boltSteelInteraction.AddNewExplanation("\\phi_{Ms} N_{Rk,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nrks"), false, true);
				boltSteelInteraction.AddNewExplanation("V^* =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("VUttSteel"), false, true);
				boltSteelInteraction.AddNewExplanation("\\phi_{Ms} V_{Rk,s} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vrks"), false, true);
			}

			boltSteelInteraction.GetExplanations();

			boltSteelInteraction.NewBlankLine();

			return boltSteelInteraction.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
		{
			// With exponent 1.5, ratios of 0.6 in both terms give about 0.465 + 0.465 = 0.93.
			string uttRelationship = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock boltConcreteInteraction = new FormulasBlock();
			boltConcreteInteraction.NewHeader(explanationsResourceProvider.GetString("CombinedTensShearConcrete"), CodeReferences.AUS.StandOffLinearInteractionConcrete);
			boltConcreteInteraction.NewEquation("(\\frac{N^*}{\\phi_{M_c} N_{R_{k_i}}})^{" + ToStr(1.5, true) + "} + (\\frac{V^*}{\\phi_{M_c} V_{R_{k_i}}})^{" + ToStr(1.5, true) + "}"
				+ " =", ToStr(ctx.InteractionTensionShearConcrete, ConverterType.PHI), null, uttRelationship,
				null, ToStr(1.0, true), (string)null);

			boltConcreteInteraction.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Header5);
			// These four rows pass null for value and unit, so only the symbols and their
			// descriptions are listed.
			boltConcreteInteraction.AddNewExplanation("N^*", null, null, explanationsResourceProvider.GetString("NUttCrt"), false, true);
			boltConcreteInteraction.AddNewExplanation("\\phi_{Mc} N_{Rk,i}", null, null, explanationsResourceProvider.GetString("NrkiUtt"), false, true);
			boltConcreteInteraction.AddNewExplanation("V^*", null, null, explanationsResourceProvider.GetString("VUttCrt"), false, true);
			boltConcreteInteraction.AddNewExplanation("\\phi_{Mc} V_{Rk,i}", null, null, explanationsResourceProvider.GetString("VrkiUtt"), false, true);

			boltConcreteInteraction.GetExplanations();
			boltConcreteInteraction.NewBlankLine();

			return boltConcreteInteraction.GetFormulasBlock();
		}

		/// <summary>
		/// Collects messages about checks this report does not provide. GetFormulas inserts them
		/// before the formulas.
		/// </summary>
		private List<string> GetNotCheckedMessages(BoltCheckResData ctx)
		{
			var notCheckedMessages = new List<string>();

			if (!CI.Extension.IsZero(ctx.BoltTensionForce, 1e-09))
			{
				// Undefined excludes StraightHeaded and FlatPlate, so at most one of the two
				// messages is added; other anchor types add none.
				if (ctx.AnchorType == AnchorType.Undefined)
				{
					string anchorNotCheckedMsg = GetMessageAnchorTypeStraight();
					notCheckedMessages.Add(anchorNotCheckedMsg);
				}
				if (ctx.AnchorType == AnchorType.StraightHeaded ||
					ctx.AnchorType == AnchorType.FlatPlate)
				{
					// One string combining the splitting resource texts and code reference, an
					// HTML line break, the formatted missing-information text and the testing
					// reference built with the Appendix argument.
					notCheckedMessages.Add(explanationsResourceProvider.GetString("ConcreteSplittingFailure") + " " +
						explanationsResourceProvider.GetString("ShouldBeDeterminedBy") + " " +
						GetCodeReferenceString("ConcreteSplittingFailure") + ".<br/>" +
						string.Format(explanationsResourceProvider.GetString("InformationFromIsMissing"), explanationsResourceProvider.GetString("RelevantTechnicalProductSpecification")) + " (" +
						explanationsResourceProvider.GetString("TestingAccordingTo") + " " + GetCodeReferenceString("BasedOn5PercentFractileOfTests", new string[] { explanationsResourceProvider.GetString("Appendix") } ) + ").");
				}
			}

			return notCheckedMessages;
		}

		/// <summary>
		/// Builds the not-provided notice used for the Undefined anchor type. It contains an intro
		/// with the testing reference, an HTML list of three checks each with its code reference,
		/// and a closing sentence about blowout.
		/// </summary>
		private string GetMessageAnchorTypeStraight()
		{
			StringBuilder notCheckedMessage = new StringBuilder();
			notCheckedMessage.Append(explanationsResourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided") + " " + explanationsResourceProvider.GetString("RelevantTechnicalProductSpecification"));
			notCheckedMessage.Append(" (" + explanationsResourceProvider.GetString("TestingAccordingTo") + " " + GetCodeReferenceString("BasedOn5PercentFractileOfTests", new string[] { explanationsResourceProvider.GetString("Appendix") }) + "):");

			string pullOutFailureOfFastener = explanationsResourceProvider.GetString("PullOutFailureOfFastener") + " (" + explanationsResourceProvider.GetString("ForPostInstalledMechanicalAnchors") + ") - " + GetCodeReferenceString("PullOutFailureOfFastener");
			string combinedPullOutAndConcreteFailure = explanationsResourceProvider.GetString("CombinedPullOutAndConcreteFailure") + " (" + explanationsResourceProvider.GetString("ForPostInstalledBondedAnchors") + ") - " + GetCodeReferenceString("CombinedPullOutAndConcreteFailure");
			string concreteSplittingFailure = explanationsResourceProvider.GetString("ConcreteSplittingFailure") + " - " + GetCodeReferenceString("ConcreteSplittingFailure");
			notCheckedMessage.Append(FormulasBlock.UlWrapper(FormulasBlock.LiWrapper(pullOutFailureOfFastener) +
				FormulasBlock.LiWrapper(combinedPullOutAndConcreteFailure) + FormulasBlock.LiWrapper(concreteSplittingFailure)));

			// Appended after the list, so the blowout sentence always follows the three items.
			notCheckedMessage.Append(explanationsResourceProvider.GetString("ConcreteBlowOutFailureIsProvidedOnlyForSpecifiedAnchors") + ".");
			return notCheckedMessage.ToString();
		}
	}
#nullable restore
}
