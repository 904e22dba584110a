/*
 * Builds the report text that explains each anchor check: every public override reads one
 * BoltCheckResData, fills a new FormulasBlock and returns its HTML with embedded KaTeX. A typical
 * block has a header with a code reference, one headline inequality between resistance and load,
 * follow-up equations and a "where" list. Nested explanations come from private helpers such as
 * the partial safety factor, lever arm and M_{Rk,s}^0 builders, so one derivation can be shared by
 * several checks. The numbers shown come from the check results or from GenericCalculatorIS. Only
 * the comparison symbol and branch choices are decided here. GetFormulas is the entry point: it
 * passes this generator to FormulaHelper, then adds supplementary reinforcement info and message
 * lists. The only shared state is the two resource providers given to the constructor.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic;
using PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.IS
{
	/// <summary>
	/// Turns stored anchor results into explanatory formula blocks. Each check method starts from a
	/// fresh FormulasBlock, so the blocks share nothing except the two providers below. Checks that
	/// have no formula under these references return string.Empty instead of a block.
	/// </summary>
	public class AnchorFormulasIS : AnchorageFormulasGenerator
	{
		/// <summary>
		/// Explanation-text provider from the constructor. It supplies headers, "Where" labels and
		/// the description beside each symbol.
		/// </summary>
		IExplanationsResourceProvider xl;

		/// <summary>
		/// Shared-settings text provider. It is used only for the labels of the concrete and
		/// installation safety factors.
		/// </summary>
		ISharedSettingsResourceProvider xm;
		/// <summary>
		/// Stores both providers as given. No null check is made here, so a null provider fails at
		/// the first GetString call while a block is being built.
		/// </summary>
		public AnchorFormulasIS(IExplanationsResourceProvider explanationsResourceProvider, ISharedSettingsResourceProvider sharedSettingsResourceProvider)
		{
			xl = explanationsResourceProvider;
			xm = sharedSettingsResourceProvider;
		}

		/// <summary>
		/// Produces the steel tension check. The headline N_{Rd,s} is compared with N_{Ld}, then
		/// N_{Rk,s} = A_s·f_u is shown, followed by the list of inputs, including the derived γ_Ms.
		/// </summary>
		public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
		{
			// The symbol reads resistance against load. A unity check of 0.8 prints "≥"
			// (resistance at least the load), while 1.05 prints "<". A value of exactly 1 still
			// counts as passing.
			var rel = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("TensileRes"), CodeReferences.IS.Anchor_Tension);

			// The resistance and load sides use the same force converter and unit string, so both
			// numbers appear in one unit.
			formulasBlock.NewEquation(
				"N_{Rd,s} = \\frac{N_{Rk,s}}{\\gamma_{Ms}} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
				rel,
				"N_{Ld} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// This equation repeats the N_{Rk,s} value that is also listed as the first
			// explanation below. The equation shows how it is formed, and the list gives its
			// meaning.
			formulasBlock.NewEquation("N_{Rk,s} = A_s \\cdot f_{u} =", ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr, false);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("N_{Rk,s} =", ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr, xl.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailure"), false);
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.AnchorTensileArea), AreaUnitStr, xl.GetString("AbTensile"), false);
			formulasBlock.AddNewExplanation("f_{u} =", ToStr(ctx.ConnectorFu, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("UltimateStrengthOfAnchorBolt"), false);
			// γ_Ms is shown with the stored GammaMsTension_IS value. Its description is the nested
			// derivation from GetGammaMsBlockForTension rather than a plain label.
			formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsTension_IS, ConverterType.CSSafetyFactor), null, GetGammaMsBlockForTension(ctx));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Returns the nested HTML describing how γ_Ms for steel tension follows from the
		/// yield-to-ultimate ratio. It is reused by the stand-off compression check.
		/// </summary>
		private string GetGammaMsBlockForTension(BoltCheckResData ctx)
		{
			// With the displayed rule, f_y/f_u = 0.8 gives 1.2/0.8 = 1.5, which is above the lower
			// bound of 1.4. A ratio of 0.9 gives 1.33, so the bound of 1.4 applies. The printed
			// value itself always comes from the check results.
			var formula = FormulasBlock.GetNewFormula("\\gamma_{Ms} = \\frac{" + ToStr(1.2, true) + "}{\\frac{f_{y}}{f_{u}}} \\ge" + ToStr(1.4, true), xl.GetString("Where").ToLower());
			var fy = FormulasBlock.GetNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("YieldStrengthOfAnchorBolt"));
			var fu = FormulasBlock.GetNewExplanation("f_{u} =", ToStr(ctx.ConnectorFu, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("UltimateStrengthOfAnchorBolt"));
			// The label is followed by a list holding the formula, and inside that a sub-list of
			// f_y and f_u. This ul/li nesting is how every helper in this class indents its
			// inputs.
			return xl.GetString("PartialSafetyFactorSteelFailureTensionLoad") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fy + fu)));
		}

		/// <summary>
		/// Produces the concrete cone tension check for the group of anchors in ListOfAncAnchorIDs.
		/// N_{Rd,c} is compared with the group load N_{Ld,g}, followed by the product of
		/// N_{Rk,c}^0, the area ratio and the ψ factors.
		/// </summary>
		public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
		{
			// When the cone check itself failed, there is nothing to explain, and the caller gets
			// an empty string. GetFailingInfo reports that failure separately.
			if (ctx.ConcreteConeCheckInTensionFailed)
				return string.Empty;

			// The comparison uses the same scheme as the steel checks: UnityCheckConeTensionRes ≤
			// 1 prints "≥", anything above prints "<".
			var rel = ctx.UnityCheckConeTensionRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("TensionBreakoutRes"), CodeReferences.IS.Anchor_TensionBreakout);
			// Adds a note naming the anchors that take part in the group check, so the reader
			// knows which anchors the group values cover.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(xl.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true);
			formulasBlock.NewEquation(
				"N_{Rd,c} = \\frac{N_{Rk,c}}{\\gamma_{Mc}} =", ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr,
				rel,
				"N_{Ld,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);

			// For a base plate with a contact gap, ψ_{M,N} is dropped from the printed product.
			// Further down, its explanation is skipped as well, so the formula and the list stay
			// consistent.
			string gammaMc = CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType)
				? string.Empty : "\\cdot \\psi_{M,N}";
			// The trailing "=" lets the stored Nrkc value follow directly as the result of the
			// product.
			var fnEqNRkc = "N_{Rk,c} = N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{A_{c,N}^0} \\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} " + gammaMc + " =";
			formulasBlock.NewEquation(fnEqNRkc, ToStr(ctx.Nrkc, ConverterType.Force), ForceUnitStr, false);

			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("N_{Ld,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, xl.GetString("FtAnc"), false);

			string extendedExplanation = string.Empty;
			string heff;
			// A reduced embedment adds "- h_{ef,red}" to the h_ef formula and a fourth input line.
			// Otherwise extendedExplanation stays empty and the nested list holds only h_emb,
			// c'_max and s'_max.
			if (ctx.IsHeffReduced)
			{
				heff = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c'_{max}}{" + ToStr(1.5, true) + "}, \\frac{s'_{max}}{3})) - h_{ef,red} =",
				ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, xl.GetString("heff"), xl.GetString("Where").ToLower());
				extendedExplanation = FormulasBlock.GetNewExplanation("h_{ef,red} =",
					ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr, xl.GetString("heffReduction"));
			}
			else
			{
				heff = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c'_{max}}{" + ToStr(1.5, true) + "}, \\frac{s'_{max}}{3})) =",
				ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, xl.GetString("heff"), xl.GetString("Where").ToLower());
			}
			var hemb = FormulasBlock.GetNewExplanation("h_{emb} = ", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, xl.GetString("EmbedmentDepth"));
			var ca = FormulasBlock.GetNewExplanation("c'_{max}= ", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr, xl.GetString("caMax"));
			var s = FormulasBlock.GetNewExplanation("s'_{max}= ", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr, xl.GetString("sMax"));
			// The full h_ef derivation is kept as one string. It is then nested inside the
			// N_{Rk,c}^0 explanation instead of being listed on its own.
			var hef = heff + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hemb + ca + s + extendedExplanation));

			// The coefficient is chosen by GenericCalculatorIS according to whether the concrete
			// is cracked. It is printed into the formula and not taken from the stored results.
			var nrkc0Coefficient = GenericCalculatorIS.GetCoefficientForNrkc0(ctx.CrackedConcrete);
			var nrkc0Formula = FormulasBlock.GetNewFormula("N_{Rk,c}^0 = " + ToStr(nrkc0Coefficient, true) + " \\cdot \\sqrt{f_{ck}} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}", xl.GetString("Where").ToLower());
			var fck = FormulasBlock.GetNewExplanation("f_{ck} =", ToStr(ctx.ConcreteCubeStrength, ConverterType.CSConcreteStrength), StressUnitStr, xl.GetString("CharacteristicCubeCompressionStrengthOfConcrete"));
			var nrkc0 = xl.GetString("Nrkc") + FormulasBlock.UlWrapper(nrkc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fck + hef)));
			// The description argument here is the whole nested derivation: the N_{Rk,c}^0
			// formula, f_ck, and the h_ef block with its own inputs.
			formulasBlock.AddNewExplanation("N_{Rk,c}^0 =", ToStr(ctx.Nrkc0, ConverterType.Force), ForceUnitStr, nrkc0, true, true);

			formulasBlock.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, ConverterType.ConcreteArea), AreaUnitStr, xl.GetString("Acn"), false);

			// A plain h_ef line without its derivation. It is reused for A_{c,N}^0 and for the
			// lever-arm form of ψ_{M,N}, where repeating the full min/max formula would only add
			// noise.
			var hef3 = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr, xl.GetString("heff"));
			// Worked example of the displayed formula: h_ef = 100 gives (3·100)² = 90000 in the
			// square of the length unit.
			var acn0Formula = FormulasBlock.GetNewFormula("A_{c,N}^0 = \\left( " + ToStr(3.0, true) + " \\cdot h_{ef} \\right)^2", xl.GetString("Where").ToLower());
			var acn0 = xl.GetString("Acn0") + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hef3)));
			formulasBlock.AddNewExplanation("A_{c,N}^0 =", ToStr(ctx.Acn0, ConverterType.ConcreteArea), AreaUnitStr, acn0, true, true);

			// Critical edge distance c'_{cr,N} = 1.5·h_ef. With h_ef = 200 it is 300, which is the
			// denominator in ψ_{s,N}.
			var fricRedEdgeCalcFactor = FormulasBlock.GetNewExplanation("c'_{cr,N} = " + ToStr(1.5, true) + "\\cdot h_{ef} =", ToStr(ctx.EdgeDistanceCcrn, ConverterType.Length), LengthUnitStr, xl.GetString("cCrN_SNIP"));
			// Worked example: c' = 150 and c'_{cr,N} = 300 give 0.7 + 0.3·0.5 = 0.85. With c' ≥
			// c'_{cr,N}, the cap of 1 applies.
			var psiSn = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + " + " + ToStr(0.3, true) + "\\cdot \\frac{c'}{c'_{cr,N}} \\le 1", xl.GetString("Where").ToLower());
			var minEdgeAncDist = FormulasBlock.GetNewExplanation("c'=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, xl.GetString("Cmin"));
			var psiSnVal = xl.GetString("psiSn") + FormulasBlock.UlWrapper(psiSn + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(minEdgeAncDist + fricRedEdgeCalcFactor)));
			formulasBlock.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, ConverterType.CheckRatio), null, psiSnVal, true, true);

			// Worked example: h_emb = 60 gives 0.5 + 0.3 = 0.8. Any h_emb of 100 or more reaches
			// the cap of 1. The hemb explanation is reused as the only input.
			var psiRenFormula = FormulasBlock.GetNewFormula("\\psi_{re,N} =" + ToStr(0.5, true) + " + \\frac{h_{emb}}{200} \\le 1", xl.GetString("Where").ToLower());
			var psiRenVal = xl.GetString("psiRen") + FormulasBlock.UlWrapper(psiRenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hemb)));
			formulasBlock.AddNewExplanation("\\psi_{re,N} =", ToStr(ctx.PsiRen, ConverterType.CheckRatio), null, psiRenVal, true, true);

			// Critical spacing s'_{cr,N} = 3·h_ef. It is listed under ψ_{ec,N} because both
			// eccentricity components divide by it.
			var spacingFricRedCalcFactor = FormulasBlock.GetNewExplanation("s'_{cr,N} = " + ToStr(3.0, true) + "\\cdot h_{ef} =", ToStr(ctx.SpacingScrn, ConverterType.Length), LengthUnitStr, xl.GetString("sCrN_SNIP"));
			var psiEcnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ec,N,x} \\cdot \\psi_{ec,N,y}", xl.GetString("Where").ToLower());
			var psiEcnNx = FormulasBlock.GetNewExplanation("\\psi_{ec,N,x} = \\frac{1}{1 + 2 \\cdot \\frac{e_{N,x}}{s'_{cr,N}}} =", ToStr(ctx.PsiEcNx, ConverterType.CheckRatio), null, xl.GetString("psiEcnX"));
			var psiEcnNy = FormulasBlock.GetNewExplanation("\\psi_{ec,N,y} = \\frac{1}{1 + 2 \\cdot \\frac{e_{N,y}}{s'_{cr,N}}} =", ToStr(ctx.PsiEcNy, ConverterType.CheckRatio), null, xl.GetString("psiEcnY"));
			var eccNx = FormulasBlock.GetNewExplanation("e_{N,x} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr, xl.GetString("eNx"));
			var eccNy = FormulasBlock.GetNewExplanation("e_{N,y} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr, xl.GetString("eNy"));
			// ψ_{ec,N} is the product of the x and y parts. Each part is listed together with its
			// eccentricity, then the shared s'_{cr,N} is added last. The label key with the suffix
			// is used as it stands.
			var psiEcnVal = xl.GetString("psiEcn_AUS") + FormulasBlock.UlWrapper(psiEcnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiEcnNx + eccNx + psiEcnNy + eccNy + spacingFricRedCalcFactor)));
			formulasBlock.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.CheckRatio), null, psiEcnVal, true, true);

			// This matches the condition that removed ψ_{M,N} from the N_{Rk,c} product, so the
			// factor is explained only when it appears in the formula.
			if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
			{
				string psiMN;
				// Which explanation is shown follows GenericCalculatorIS, given the edge distance,
				// h_ef, the compression resultant, the group tension and the lever arm. When it
				// returns true, ψ_{M,N} is presented as the constant 1 with the three criteria
				// listed.
				if (GenericCalculatorIS.ShouldBeFactorPsiMNConsideredAsOne(
					ctx.CaMin, ctx.Heff, ctx.ResultantCompressionForce, ctx.FtAnc, ctx.LeverArm))
				{
					var oneOfFollowingCriteriaIsMet = FormulasBlock.GetNewFormula("\\psi_{M,N} = " + ToStr(1.0, true), xl.GetString("OneOfFollowingCriteriaIsMet"));
					var psiMNConstant = FormulasBlock.GetNewFormula("c' \\lt " + ToStr(1.5, true) + "\\cdot h_{ef}");
					var ncOrNull = FormulasBlock.GetNewFormula("\\frac{N_{c}^{\\prime\\prime}}{N_{Ld}} \\lt " + ToStr(0.8, true));
					var leverArmCriterion = FormulasBlock.GetNewFormula("\\frac{z}{h_{ef}} \\ge " + ToStr(1.5, true));
					psiMN = xl.GetString("psiMNExplanation") + FormulasBlock.UlWrapper(oneOfFollowingCriteriaIsMet + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiMNConstant + ncOrNull + leverArmCriterion)));
				}
				else
				{
					// In the other case, the lever-arm formula applies. For example, z/h_ef = 0.7
					// gives 2 − 0.7 = 1.3, and any ratio of 1 or more is held at the lower bound
					// of 1.
					var psiMNLeverArmTensionLoadFormula = FormulasBlock.GetNewFormula("\\psi_{M,N} = 2 - \\frac{z}{h_{ef}} \\ge 1", xl.GetString("Where").ToLower());
					var psiMNLeverArmTensionLoadZ = FormulasBlock.GetNewExplanation("z =", ToStr(ctx.LeverArm, ConverterType.Length), LengthUnitStr, xl.GetString("leverArm"));
					psiMN = xl.GetString("psiMNExplanation") + FormulasBlock.UlWrapper(psiMNLeverArmTensionLoadFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiMNLeverArmTensionLoadZ + hef3)));
				}

				formulasBlock.AddNewExplanation("\\psi_{M,N} =", ToStr(ctx.PsiMN, ConverterType.CheckRatio), string.Empty, psiMN, true, true);
			}
			// The concrete partial factor is shown from the stored GammaMc_IS, with the γ_c·γ_inst
			// derivation nested beneath it.
			formulasBlock.AddNewExplanation("\\gamma_{Mc} =", ToStr(ctx.GammaMc_IS, ConverterType.CSSafetyFactor), string.Empty, GetGammaMcBlockForTension(ctx), true, true);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Returns the γ_Mc derivation for tension. Both γ_c and γ_inst are taken from the stored
		/// results, and their labels come from the shared-settings provider.
		/// </summary>
		private string GetGammaMcBlockForTension(BoltCheckResData ctx)
		{
			var fmls = FormulasBlock.GetNewFormula("\\gamma_{Mc} = \\gamma_{c} \\cdot \\gamma_{inst}", xl.GetString("Where").ToLower());
			var gammaC = FormulasBlock.GetNewExplanation("\\gamma_{c} =", ToStr(ctx.GammaC_IS, ConverterType.CSSafetyFactor), string.Empty, xm.GetString("PartialSafetyFactorForConcrete"));
			var gammaInst = FormulasBlock.GetNewExplanation("\\gamma_{inst} =", ToStr(ctx.GammaInst_IS, ConverterType.CSSafetyFactor), string.Empty, xm.GetString("InstallationSafetyFactorOfAnchorSystemInTension"));
			return xl.GetString("PartialSafetyFactorForConcreteFailure") + FormulasBlock.UlWrapper(fmls + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(gammaC + gammaInst)));
		}

		/// <summary>
		/// Pull-out has no formula block here. GetNotCheckedMessages lists it instead whenever
		/// tension is present.
		/// </summary>
		public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Blow-out is handled the same way as pull-out: there is no block, and it appears in the
		/// not-checked list.
		/// </summary>
		public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Chooses the steel shear form by plate contact. Only WithEdgeInContact uses bending with
		/// a lever arm. Every other contact type uses pure shear.
		/// </summary>
		public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
		{
			if (ctx.BasePlateContactType == BasePlateContactType.WithEdgeInContact)
				return GetAnchorSteelShearResistanceFormulaWithLeverArm(ctx);
			return GetAnchorSteelShearResistanceFormulaWithoutLeverArm(ctx);
		}

		/// <summary>
		/// Pure steel shear: V_{Rd,s} against V_{Ld}, with V_{Rk,s} = k_1·V_{Rk,s}^0 and V_{Rk,s}^0
		/// = 0.5·A_s·f_u. Stand-off shear also reuses this block.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaWithoutLeverArm(BoltCheckResData ctx)
		{
			var rel = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("ShearRes"), CodeReferences.IS.Anchor_Shear);
			formulasBlock.NewEquation(
				"V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
				rel,
				"V_{Ld} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			// The two equations build the result top-down. For example, A_s·f_u = 200 gives
			// V_{Rk,s}^0 = 100, and with k_1 = 1 also V_{Rk,s} = 100. The printed values are the
			// stored Vrks and Vrks0.
			formulasBlock.NewEquation("V_{Rk,s} = k_1 \\cdot V_{Rk,s}^0 =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);
			formulasBlock.NewEquation("V_{Rk,s}^0 = " + ToStr(0.5, true) + "\\cdot A_s \\cdot f_{u} =", ToStr(ctx.Vrks0, ConverterType.Force), ForceUnitStr, false);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("V_{Rk,s} =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, xl.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailure"), false);
			// k_1 is printed as the constant 1.0 and is not read from the results.
			formulasBlock.AddNewExplanation("k_1 =", ToStr(1.0, ConverterType.CheckRatio), null, xl.GetString("ProductDependentFactor"), false);
			formulasBlock.AddNewExplanation("V_{Rk,s}^0 =", ToStr(ctx.Vrks0, ConverterType.Force), ForceUnitStr, xl.GetString("Vrks0"), false);
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.AnchorTensileArea), AreaUnitStr, xl.GetString("AbTensile"), false);
			formulasBlock.AddNewExplanation("f_{u} =", ToStr(ctx.ConnectorFu, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("UltimateStrengthOfAnchorBolt"), false);
			// γ_Ms for shear is shown either as a derivation or as a plain label, depending on the
			// steel strengths. See AddGammaMsExplanation.
			AddGammaMsExplanation(formulasBlock, ctx);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			// When f_u exceeds the threshold, a warning is added after the block. A second note
			// gives the threshold in the report's stress unit, so the reader sees the limit that
			// triggered it.
			if (ctx.ConnectorFu > 1e9)
			{
				formulasBlock.NewSimpleNote(
					$"{xl.GetString("Warning")}: {xl.GetString("SteelStrengthForShearMayNotBeAccurateUseSteelStrengthFromAR")}");
				formulasBlock.NewSimpleNote(
					$"({FormulasBlock.KaTeX(@"f_{u} \gt", "")}  {ToStr(1e9, ConverterType.CSUltimateStress)} {StressUnitStr})");
				formulasBlock.NewBlankLine();
			}
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Steel shear with a lever arm: V_{Rk,s} = α_M·M_{Rk,s}/l. M_{Rk,s} is reduced by the
		/// tension utilisation, and M_{Rk,s}^0 and l come from their own helpers.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaWithLeverArm(BoltCheckResData ctx)
		{
			var rel = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("ShearRes"), CodeReferences.IS.Anchor_Shear_LeverArm);
			formulasBlock.NewEquation(
				"V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}} =", ToStr(ctx.BoltShearResistanceAnchorLeverArm, ConverterType.Force), ForceUnitStr,
				rel,
				"V_{Ld} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			// The headline above uses BoltShearResistanceAnchorLeverArm, while the pure shear form
			// uses BoltShearResistanceAnchor. The two variants print different stored resistances.
			formulasBlock.NewEquation("V_{Rk,s} = \\frac{\\alpha_M \\cdot M_{Rk,s}}{l} =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("V_{Rk,s} =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, xl.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailureWithLeverArm"), false);
			formulasBlock.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.CheckRatio), null, xl.GetString("EN_AlphaM"), false);

			// Worked example: N_{Ld}/N_{Rd,s} = 0.4 leaves 60 % of M_{Rk,s}^0 as M_{Rk,s}, so
			// tension directly lowers the shear resistance shown.
			var mrksFormula = FormulasBlock.GetNewFormula("M_{Rk,s} = M_{Rk,s}^0 \\cdot \\left( 1 - \\frac{N_{Ld}}{N_{Rd,s}} \\right)", xl.GetString("Where").ToLower());
			var N_Ld = FormulasBlock.GetNewExplanation("N_{Ld} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, xl.GetString("TensileForce"));
			var N_Rd_s = FormulasBlock.GetNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, xl.GetString("TensileStrength"));
			var mRks = xl.GetString("Mrks") + FormulasBlock.UlWrapper(mrksFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(N_Ld + N_Rd_s)));
			formulasBlock.AddNewExplanation("M_{Rk,s} =", ToStr(ctx.Mrks, ConverterType.LargeMoment), MomentUnitStr, mRks, true, true);

			// M_{Rk,s}^0 carries its section modulus derivation. The same helper is used by the
			// stand-off bending check.
			formulasBlock.AddNewExplanation("M_{Rk,s}^0 =", ToStr(ctx.Mrks0, ConverterType.LargeMoment), MomentUnitStr, GetMrks0Block(ctx), true, true);

			// The lever arm l is the stored LeverArmShear value, explained by the shared lever-arm
			// block.
			formulasBlock.AddNewExplanation("l =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, GetLeverArmBlock(ctx), true, true);
			AddGammaMsExplanation(formulasBlock, ctx);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Returns the nested lever-arm derivation from the anchor diameter, grout thickness and
		/// plate thickness. It is used by both lever-arm shear and stand-off compression.
		/// </summary>
		private string GetLeverArmBlock(BoltCheckResData ctx)
		{
			// Worked example: d_a = 20, t_g = 30 and t_p = 20 give l = 10 + 30 + 10 = 50. A zero
			// grout thickness leaves half the diameter plus half the plate.
			var leverArmFormula = FormulasBlock.GetNewFormula("l =" + ToStr(0.5, true) + "\\cdot d_a + t_g + \\frac{t_p}{2} =", xl.GetString("Where").ToLower());
			var da = FormulasBlock.GetNewExplanation("d_a = ", ToStr(ctx.ConnectorDiameter, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("AnchorDiameter"));
			var tg = FormulasBlock.GetNewExplanation("t_g = ", ToStr(ctx.GroutTh, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("GroutThickness"));
			var tp = FormulasBlock.GetNewExplanation("t_p = ", ToStr(ctx.BasePlateTh, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("BasePlateTh"));
			return xl.GetString("leverArmShear") + FormulasBlock.UlWrapper(leverArmFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(da + tg + tp)));
		}

		/// <summary>
		/// Returns the M_{Rk,s}^0 = 1.2·Z_el·f_u derivation. The diameter shown depends on whether
		/// the shear plane runs through the thread.
		/// </summary>
		private string GetMrks0Block(BoltCheckResData ctx)
		{
			var mrks0Formula = FormulasBlock.GetNewFormula("M_{Rk,s}^0 =" + ToStr(1.2, true) + "\\cdot Z_{el} \\cdot f_{u}", xl.GetString("Where").ToLower());
			// For a threaded shear plane, the formula and its diameter line switch together to
			// d_{a,r}, the diameter reduced by the thread. Otherwise the nominal d_a is used. The
			// modulus value is always the stored ElasticSectionModulus.
			var zel = FormulasBlock.GetNewExplanation(ctx.ShearPlaneThread ? "Z_{el} = \\frac{\\pi \\cdot d_{a,r}^3}{32} =" : "Z_{el} = \\frac{\\pi \\cdot d_a^3}{32} =", ToStr(ctx.ElasticSectionModulus, ConverterType.LargeMoment3), Length3UnitStr, xl.GetString("Wel"));
			var da = ctx.ShearPlaneThread ?
				FormulasBlock.GetNewExplanation("d_{a,r} = ", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("AnchorDiameterReducedByThreads")) :
				FormulasBlock.GetNewExplanation("d_a = ", ToStr(ctx.ConnectorDiameter, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("AnchorDiameter"));
			var fu = FormulasBlock.GetNewExplanation("f_{u} =", ToStr(ctx.ConnectorFu, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("UltimateStrengthOfAnchorBolt"));
			return xl.GetString("Mrks0") + FormulasBlock.UlWrapper(mrks0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(zel + da + fu)));
		}

		/// <summary>
		/// Adds the γ_Ms line for shear to the block passed in. The printed value is
		/// GammaMsShear_IS in both branches, and only the description differs.
		/// </summary>
		private void AddGammaMsExplanation(FormulasBlock formulasBlock, BoltCheckResData ctx)
		{
			// When GenericCalculatorIS decides the factor is calculated from f_y and f_u, the
			// derivation is nested under it. Otherwise only a text label is added.
			if (GenericCalculatorIS.UseCalculatedSafetyFactorForAnchorShearResistance(ctx.ConnectorFy, ctx.ConnectorFu))
				formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsShear_IS, ConverterType.CSSafetyFactor), null, GetGammaMsBlockForShear(ctx));
			else
				formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsShear_IS, ConverterType.CSSafetyFactor), null, xl.GetString("PartialSafetyFactorSteelFailureShearLoad"), false);
		}

		/// <summary>
		/// Returns the shear counterpart of the tension γ_Ms derivation, with a numerator of 1.0
		/// and a lower bound of 1.25.
		/// </summary>
		private string GetGammaMsBlockForShear(BoltCheckResData ctx)
		{
			// Worked example: f_y/f_u = 0.8 gives 1.0/0.8 = 1.25, exactly at the bound. A ratio of
			// 0.9 gives 1.11, so 1.25 applies.
			var formula = FormulasBlock.GetNewFormula("\\gamma_{Ms} = \\frac{" + ToStr(1.0, true) + "}{\\frac{f_{y}}{f_{u}}} \\ge" + ToStr(1.25, true), xl.GetString("Where").ToLower());
			var fy = FormulasBlock.GetNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("YieldStrengthOfAnchorBolt"));
			var fu = FormulasBlock.GetNewExplanation("f_{u} =", ToStr(ctx.ConnectorFu, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("UltimateStrengthOfAnchorBolt"));
			return xl.GetString("PartialSafetyFactorSteelFailureShearLoad") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fy + fu)));
		}

		/// <summary>
		/// Concrete edge breakout in shear for the anchors in ListOfAvcAnchorIDs. V_{Rd,c} against
		/// V_{Ld,g}, with V_{Rk,c}^0 scaled by the area ratio and five ψ factors.
		/// </summary>
		public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
		{
			// Skipped when the edge check failed, which GetFailingInfo reports. It is also skipped
			// when the stored resistance is exactly zero, so no block with a zero capacity is
			// printed.
			if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance == 0)
				return string.Empty;

			var rel = ctx.UnityCheckConcreteShearBreakOutRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("ShearBreakoutRes_EN"), CodeReferences.IS.Anchor_ShearBreakout);
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(xl.GetString("ShearBreakoutGroupCheck_EN"), ctx.ListOfAvcAnchorIDs), true);
			formulasBlock.NewEquation(
				"V_{Rd,c} = \\frac{V_{Rk,c}}{\\gamma_{Mc}} =", ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr,
				rel,
				"V_{Ld,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);
			// The verbatim string carries its line break and tabs into the KaTeX source. The
			// product lists every ψ factor explained below in the same order.
			formulasBlock.NewEquation(@"V_{Rk,c} = V_{Rk,c}^0 \cdot \frac{A_{c,V}}{A_{c,V}^0}
						\cdot \psi_{s,V} \cdot \psi_{re,V} \cdot \psi_{ec,V} \cdot \psi_{h,V} \cdot \psi_{\alpha,V} =", ToStr(ctx.Vrkc, ConverterType.Force), ForceUnitStr, false);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("V_{Ld,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr, xl.GetString("Vg"), false);

			// In this check, h_ef = min(h_emb, 20·d_a) is taken from ctx.Lf, not from the
			// cone-tension Heff. For example, d_a = 16 and h_emb = 400 give min(400, 320) = 320.
			var lf = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min} \\left( h_{emb}, 20 \\cdot d_a \\right) =", ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, xl.GetString("Lf"), xl.GetString("Where").ToLower());
			var hemb = FormulasBlock.GetNewExplanation("h_{emb}=", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, xl.GetString("EmbedmentDepth"));
			var dAnc = FormulasBlock.GetNewExplanation("d_a =", ToStr(ctx.ConnectorDiameter, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("dAnc"));
			var hef = lf + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hemb + dAnc));

			// The cracked-concrete switch chooses the leading coefficient of V_{Rk,c}^0, as it
			// does for N_{Rk,c}^0 in tension.
			var vrkc0CoeffBeta = GenericCalculatorIS.GetCoefficientForVrkc0(ctx.CrackedConcrete);
			var vrkc0Formula = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = " + ToStr(vrkc0CoeffBeta, true) + " \\cdot d_{a}^\\alpha \\cdot h_{ef}^\\beta \\cdot \\sqrt{f_{ck}} \\cdot \\left( c'_1 \\right) ^{" + ToStr(1.5, true) + "}", xl.GetString("Where").ToLower());
			var coeffAlpha = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{h_{ef}}{c'_1} \\right) ^{" + ToStr(0.5, true) + "} =", ToStr(ctx.CoeffAlpha, ConverterType.CheckRatio), null, xl.GetString("coeffAlpha"));
			var coeffBeta = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{d_a}{c'_1} \\right) ^{" + ToStr(0.2, true) + "} =", ToStr(ctx.CoeffBeta, ConverterType.CheckRatio), null, xl.GetString("coeffBeta"));
			var fck = FormulasBlock.GetNewExplanation("f_{ck} =", ToStr(ctx.ConcreteCubeStrength, ConverterType.CSConcreteStrength), StressUnitStr, xl.GetString("CharacteristicCubeCompressionStrengthOfConcrete"));
			// A reduced c'_1 is printed with its upper bound, the largest of c'_{2,max}/1.5, D/1.5
			// and s'_{2,max}/3. An unreduced c'_1 is printed as a plain value.
			var c1 = ctx.IsCa1ReducedInAvcCalculation ?
				FormulasBlock.GetNewConstrainedExplanation("c'_1 =", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr,
				@"\le \text{max} \left( \frac{c'_{2,max}}{" + ToStr(1.5, true) + @"}, \frac{D}{" + ToStr(1.5, true) + @"},\frac{s'_{2,max}}{3} \right)", xl.GetString("c1ShearBreakOut")) :
				FormulasBlock.GetNewExplanation("c'_1 =", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, xl.GetString("c1ShearBreakOut"));
			string c1Extension = string.Empty;
			// D is built in both cases because ψ_{h,V} below always needs it. It joins the
			// V_{Rk,c}^0 inputs only when c'_1 was reduced.
			var hc = FormulasBlock.GetNewExplanation("D =", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, xl.GetString("hc"));
			// The extra inputs are the three quantities that appear in the bound on c'_1. Without
			// the reduction they would explain nothing, so c1Extension stays empty.
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				var ca2 = FormulasBlock.GetNewExplanation("c'_{2,max} =", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, xl.GetString("c2max"));
				var s = FormulasBlock.GetNewExplanation("s'_{2,max} =", ToStr(ctx.SshearBreakout, ConverterType.Length), LengthUnitStr, xl.GetString("spacingMaxFastenerGroup"));
				c1Extension = hc + ca2 + s;
			}
			// The order of inputs follows the formula: d_a and α, then h_ef and β, then f_ck and
			// c'_1, with the bound inputs last.
			var vrkc0 = xl.GetString("Vrkc0") + FormulasBlock.UlWrapper(vrkc0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dAnc + coeffAlpha + hef + coeffBeta + fck + c1 + c1Extension)));
			formulasBlock.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0, ConverterType.Force), ForceUnitStr, vrkc0, true, true);

			formulasBlock.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, ConverterType.ConcreteArea), AreaUnitStr, xl.GetString("Acv"), false);

			// Worked example: c'_1 = 100 gives A_{c,V}^0 = 4.5·100² = 45000.
			var acv0Formula = FormulasBlock.GetNewFormula("A_{c,V}^0 =" + ToStr(4.5, true) + "\\cdot \\left( c'_1 \\right) ^2", xl.GetString("Where").ToLower());
			var acv0 = xl.GetString("Acv0") + FormulasBlock.UlWrapper(acv0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1)));
			formulasBlock.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, ConverterType.ConcreteArea), AreaUnitStr, acv0, true, true);

			var c2 = FormulasBlock.GetNewExplanation("c'_2=", ToStr(ctx.C2, ConverterType.Length), LengthUnitStr, xl.GetString("c2"));
			// Worked example: c'_1 = 200 and c'_2 = 150 give 0.7 + 0.3·150/300 = 0.85. The
			// description reuses the "psiSn" label key.
			var psiSvFormula = FormulasBlock.GetNewFormula("\\psi_{s,V} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\frac{c'_2}{" + ToStr(1.5, true) + "\\cdot c'_1} \\le 1", xl.GetString("Where").ToLower());
			var psiSv = xl.GetString("psiSn") + FormulasBlock.UlWrapper(psiSvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1 + c2)));
			formulasBlock.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, ConverterType.CheckRatio), null, psiSv, true, true);

			// ψ_{re,V} is given only as a stored value with a label. No formula is printed for it.
			formulasBlock.AddNewExplanation("\\psi_{re,V} =", ToStr(ctx.PsiRev, ConverterType.CheckRatio), null, xl.GetString("psiRev"), false);

			var psiEcvFormula = FormulasBlock.GetNewFormula(@"\psi_{ec,V} = \frac{1}{1 + \frac{2 \cdot e_V}{3 \cdot c'_1}} \le 1", xl.GetString("Where").ToLower());
			var eccV = FormulasBlock.GetNewExplanation("e_V =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, xl.GetString("eV"));
			var psiEcv = xl.GetString("psiEcv") + FormulasBlock.UlWrapper(psiEcvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(eccV + c1)));
			formulasBlock.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.CheckRatio), null, psiEcv, true, true);

			// Worked example: c'_1 = 200 and D = 200 give (300/200)^0.5 ≈ 1.22. A thicker member
			// with D ≥ 1.5·c'_1 is held at the bound of 1.
			var psiHvFormula = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\left( \\frac{" + ToStr(1.5, true) + "\\cdot c'_1}{D} \\right) ^{" + ToStr(0.5, true) + "} \\ge 1", xl.GetString("Where").ToLower());
			var psiHv = xl.GetString("psiHv") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hc + c1)));
			formulasBlock.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.CheckRatio), null, psiHv, true, true);

			// Worked example: α_V = 0 gives 1, and α_V = 90° gives √(1/0.25) = 2. The angle is the
			// stored AlphaV in the report's angle unit.
			var psiAlphaVFormula = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 " + "+ (" + ToStr(0.5, true) + " \\cdot \\sin \\alpha_V)^2}} \\ge 1", xl.GetString("Where").ToLower());
			var alphaV = FormulasBlock.GetNewExplanation("\\alpha_V =", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, xl.GetString("alphaVaus"));
			var psiAlphaV = xl.GetString("psiAlphaV") + FormulasBlock.UlWrapper(psiAlphaVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaV)));
			formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.CheckRatio), null, psiAlphaV, true, true);

			// The headline here prints GammaC_IS. In the nested derivation, γ_inst is fixed at 1,
			// so the product shown equals γ_c.
			formulasBlock.AddNewExplanation("\\gamma_{Mc} =", ToStr(ctx.GammaC_IS, ConverterType.CSSafetyFactor), string.Empty, GetGammaMcBlockForShear(ctx), true, true);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Returns the shear form of the γ_Mc derivation. It differs from the tension one in the
		/// installation factor line and its label.
		/// </summary>
		private string GetGammaMcBlockForShear(BoltCheckResData ctx)
		{
			var fmls = FormulasBlock.GetNewFormula("\\gamma_{Mc} = \\gamma_{c} \\cdot \\gamma_{inst}", xl.GetString("Where").ToLower());
			var gammaC = FormulasBlock.GetNewExplanation("\\gamma_{c} =", ToStr(ctx.GammaC_IS, ConverterType.CSSafetyFactor), string.Empty, xm.GetString("PartialSafetyFactorForConcrete"));
			// The installation factor is the constant 1 here, unlike the tension derivation, which
			// reads GammaInst_IS.
			var gammaInst = FormulasBlock.GetNewExplanation("\\gamma_{inst} =", ToStr(1, ConverterType.CSSafetyFactor), string.Empty, xm.GetString("InstallationSafetyFactorOfAnchorSystemInShear"));
			return xl.GetString("PartialSafetyFactorForConcreteFailure") + FormulasBlock.UlWrapper(fmls + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(gammaC + gammaInst)));
		}

		/// <summary>
		/// Pry-out has no formula block. GetNotCheckedMessages names it as a shear check that is
		/// not provided.
		/// </summary>
		public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// The general tension–shear interaction returns nothing. The steel and concrete
		/// interactions have their own methods further below.
		/// </summary>
		public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Stand-off anchor tension is shown with exactly the ordinary steel tension block.
		/// </summary>
		public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelTensionResistanceFormula(ctx);
		}

		/// <summary>
		/// Stand-off compression as a buckling check: P_d = A_s·f_cd, with f_cd reduced by χ from
		/// the slenderness λ, which is based on the Euler stress of an effective length 2·l.
		/// </summary>
		public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
		{
			var rel = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("StandoffCompressiveRes"), CodeReferences.IS.StandOffCompression);
			// The load side uses the absolute value of BoltTensionForce, so a compressive force
			// stored with either sign prints as a positive P.
			formulasBlock.NewEquation(
				@"P_{d} = A_s \cdot f_{cd} =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr,
				rel,
				"P =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.AnchorTensileArea), AreaUnitStr, xl.GetString("As"), false);
			// All the values in the buckling chain are the stored StandOff* results. The formulas
			// only explain them, and χ is capped at 1 in the printed rule.
			formulasBlock.AddNewExplanation(
				@"f_{cd} = \frac{\chi \cdot f_{u}}{\gamma_{Ms}}  =", ToStr(ctx.StandOffCompressiveStress, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("DesignCompressiveStress"), false);
			formulasBlock.AddNewExplanation(
				@"\chi = \text{min} \left( \frac{1}{\phi + \sqrt{\phi^2 - \lambda^2}}, 1 \right) =", ToStr(ctx.StandOffChi, ConverterType.CheckRatio), null, xl.GetString("StandOffKappa_EN"), false);
			formulasBlock.AddNewExplanation(
				@"\phi =" + ToStr(0.5, true) + @"\cdot \left[ 1 + \alpha \cdot \left( \lambda - 0.2 \right) + \lambda^2 \right] =", ToStr(ctx.StandOffPhi, ConverterType.CheckRatio), null, xl.GetString("StandOffPhi_EN"), false);
			formulasBlock.AddNewExplanation("\\alpha =", ToStr(ctx.StandOffAlpha, ConverterType.CheckRatio), null, xl.GetString("StandOffAlpha"), false);
			formulasBlock.AddNewExplanation(
				@"\lambda = \sqrt{\frac{f_y}{f_{cc}}} =", ToStr(ctx.StandOffLambda, ConverterType.CheckRatio), null, xl.GetString("StandOffLambda_EN"), false);
			formulasBlock.AddNewExplanation(
				@"f_{cc} = \frac{\pi^2 \cdot E}{\left( \frac{KL}{r} \right)^2} =", ToStr(ctx.StandOffBucklingStress, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("EulerBucklingStress"), false);
			formulasBlock.AddNewExplanation("E =", ToStr(ctx.ConnectorE, ConverterType.CSUltimateStress), StressUnitStr, xl.GetString("E"), false);
			// The effective length printed is the stored le, described as twice the lever arm l.
			// The l explanation below repeats the full lever-arm derivation.
			formulasBlock.AddNewExplanation(
				@"KL = 2 \cdot l =", ToStr(ctx.le, ConverterType.Length), LengthUnitStr, xl.GetString("StandOffLcr_EN"), false);
			formulasBlock.AddNewExplanation("l =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, GetLeverArmBlock(ctx), true, true);
			formulasBlock.AddNewExplanation(
				@"r = \sqrt{\frac{I}{A_s}} =", ToStr(ctx.r, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("rGyration"), false);

			// The threaded-plane switch picks d_{a,r} or d_a for the second moment of area, the
			// same choice as in the M_{Rk,s}^0 block.
			var iFormula = ctx.ShearPlaneThread ?
				FormulasBlock.GetNewFormula(@"I = \frac{\pi \cdot d_{a,r}^4}{64}", xl.GetString("Where").ToLower()) :
				FormulasBlock.GetNewFormula(@"I = \frac{\pi \cdot d_a^4}{64}", xl.GetString("Where").ToLower());
			var da = ctx.ShearPlaneThread ?
				FormulasBlock.GetNewExplanation("d_{a,r} = ", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("AnchorDiameterReducedByThreads")) :
				FormulasBlock.GetNewExplanation("d_a = ", ToStr(ctx.ConnectorDiameter, ConverterType.LargeLength), ThicknessUnitStr, xl.GetString("AnchorDiameter"));
			var i = xl.GetString("I") + FormulasBlock.UlWrapper(iFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(da)));
			formulasBlock.AddNewExplanation("I =", ToStr(ctx.Is, ConverterType.LargeLength4), Length4UnitStr, i, true, true);
			// Compression uses the tension steel factor GammaMsTension_IS and its derivation.
			formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsTension_IS, ConverterType.CSSafetyFactor), null, GetGammaMsBlockForTension(ctx), true, true);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Stand-off shear reuses the pure steel shear block, whatever the plate contact type.
		/// </summary>
		public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelShearResistanceFormulaWithoutLeverArm(ctx);
		}

		/// <summary>
		/// Stand-off bending: M_{Rd,s} against M_{Ld}. Only M_{Rk,s}^0 and γ_Ms are explained below
		/// it.
		/// </summary>
		public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
		{
			var rel = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			var formulasBlock = new FormulasBlock();
			// The header uses the same code reference as the lever-arm shear check.
			formulasBlock.NewHeader(xl.GetString("StandoffBendingRes"), CodeReferences.IS.Anchor_Shear_LeverArm);
			formulasBlock.NewEquation(
				@"M_{Rd,s} = \frac{M_{Rk,s}}{\gamma_{Ms}} =", ToStr(ctx.MomentResistance, ConverterType.LargeMoment), MomentUnitStr,
				rel,
				"M_{Ld} =", ToStr(ctx.BoltMomentForce, ConverterType.LargeMoment), MomentUnitStr);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			formulasBlock.AddNewExplanation("M_{Rk,s}^0 =", ToStr(ctx.Mrks0, ConverterType.LargeMoment), MomentUnitStr, GetMrks0Block(ctx), true, true);
			AddGammaMsExplanation(formulasBlock, ctx);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Linear steel interaction for stand-off anchors. The axial term is tension over N_{Rd,s}
		/// or compression over P_d, and the moment term is added to it.
		/// </summary>
		public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
		{
			// Interaction ratios print "≤" against 1 when passing, for example 0.9 ≤ 1, and ">"
			// when over. This is the reverse of the resistance-versus-load symbol.
			var rel = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("InteractionOfLoading"), CodeReferences.IS.StandOffLinearInteractionSteel);
			// Only a strictly positive force is treated as tension. Zero or negative forces take
			// the compression form with P and P_d.
			if (ctx.BoltTensionForce > 0)
			{
				formulasBlock.NewEquation(@"\frac{N_{Ld}}{N_{Rd,s}} + \frac{M_{Ld}}{M_{Rd,s}} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.CheckRatio), null,
					rel,
					null, ToStr(1.0, true), null);
				formulasBlock.NewPlainHtml(xl.GetString("Where"));
				formulasBlock.AddNewExplanation("N_{Ld} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, xl.GetString("NUttSteel"), false);
				formulasBlock.AddNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, xl.GetString("DesignTensRes"), false);
			}
			else
			{
				// The value printed is the same stored InteractionTensionShearSteel in both forms.
				// Only the labels and the axial inputs change.
				formulasBlock.NewEquation(@"\frac{P}{P_{d}} + \frac{M_{Ld}}{M_{Rd,s}} =", ToStr(ctx.InteractionTensionShearSteel, ConverterType.CheckRatio), null,
					rel,
					null, ToStr(1.0, true), null);
				formulasBlock.NewPlainHtml(xl.GetString("Where"));
				formulasBlock.AddNewExplanation("P =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, xl.GetString("DesignCompForce"), false);
				formulasBlock.AddNewExplanation("P_{d} =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, xl.GetString("DesignCompRes"), false);
			}
			formulasBlock.AddNewExplanation("M_{Ld} =", ToStr(ctx.BoltMomentForce, ConverterType.LargeMoment), MomentUnitStr, xl.GetString("DesignMoment"), false);
			formulasBlock.AddNewExplanation(@"M_{Rd,s} =", ToStr(ctx.MomentResistance, ConverterType.LargeMoment), MomentUnitStr, xl.GetString("DesignBendRes"), false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Quadratic steel interaction of tension and shear, (N/N_{Rd,s})² + (V/V_{Rd,s})². For
		/// example, 0.6 and 0.7 give 0.36 + 0.49 = 0.85.
		/// </summary>
		public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
		{
			var rel = ctx.InteractionTensionShearSteelBasic <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("InteractionTensShearSteel"), CodeReferences.IS.Anchor_InteractionSteel);
			// With mortar contact and grout thicker than zero, a note replaces the equation,
			// stating that the lever-arm shear equation already covers it. The block still closes
			// with explanations and a blank line.
			if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
			{
				formulasBlock.NewPlainHtml(xl.GetString("SteelInteractionNotRequiredInCaseOfShearLoadWithLeverArm") + " " +
					xl.GetString("ItIsCoveredByShearLoadWithLeverArmEquation"), true);
				formulasBlock.NewBlankLine();
			}
			else
			{
				formulasBlock.NewEquation(@"\left( \frac{N_{Ld}}{N_{Rd,s}} \right) ^2 + \left( \frac{V_{Ld}}{V_{Rd,s}} \right) ^2 =", ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.CheckRatio), null,
					rel,
					null, ToStr(1.0, true), null);
				formulasBlock.NewPlainHtml(xl.GetString("Where"));
				formulasBlock.AddNewExplanation("N_{Ld} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, xl.GetString("NUttSteel"), false);
				formulasBlock.AddNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, xl.GetString("Nrks"), false);
				formulasBlock.AddNewExplanation("V_{Ld} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, xl.GetString("VUttSteel"), false);
				formulasBlock.AddNewExplanation("V_{Rd,s} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, xl.GetString("Vrks"), false);
			}
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete interaction with exponent 1.5. The terms are the cone-tension and
		/// shear-breakout utilisations, listed as stored unity checks.
		/// </summary>
		public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
		{
			// Worked example: utilisations of 0.5 and 0.6 give 0.354 + 0.465 ≈ 0.82, which prints
			// "≤" against 1.
			var rel = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(xl.GetString("InteractionTensShearCrt"), CodeReferences.IS.Anchor_InteractionConcrete);
			formulasBlock.NewEquation(@"(\frac{N_{Ld}}{N_{Rd,i}})^{" + ToStr(1.5, true) + "} + (\\frac{V_{Ld}}{V_{Rd,i}})^{"
				+ ToStr(1.5, true) + "} =", ToStr(ctx.InteractionTensionShearConcrete, ConverterType.CheckRatio), null,
					rel,
					null, ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(xl.GetString("Where"));
			// The two generic ratios are shown without values, as labels for the terms. The
			// concrete ratios that follow give the numbers.
			formulasBlock.AddNewExplanation(@"\frac{N_{Ld}}{N_{Rd,i}}", null, null, xl.GetString("MaxTensionUtCrt"), false);
			formulasBlock.AddNewExplanation(@"\frac{V_{Ld}}{V_{Rd,i}}", null, null, xl.GetString("MaxShearUtCrt"), false);
			formulasBlock.AddNewExplanation(@"\frac{N_{Ld,g}}{N_{Rd,c}} =", ToStr(ctx.UnityCheckConeTensionRes, ConverterType.CheckValue), CheckValueUnitStr, xl.GetString("CrtBreakoutFailure"), false);
			formulasBlock.AddNewExplanation(@"\frac{V_{Ld,g}}{V_{Rd,c}} =", ToStr(ctx.UnityCheckConcreteShearBreakOutRes, ConverterType.CheckValue), CheckValueUnitStr, xl.GetString("CrtEdgeFailure"), false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Entry point for the whole report section. Any result that is not a BoltCheckResData,
		/// null included, raises ArgumentException naming the parameter.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			BoltCheckResData ctx = results as BoltCheckResData;
			if (ctx == null)
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));

			TexGenerator formulasHelper = new TexGenerator();
			// FormulaHelper receives this generator, so the overrides above supply the formula
			// blocks it places into the TexGenerator.
			FormulaHelper.GenerateAndAppendFormulas(ctx, formulasHelper, this);

			// Supplementary reinforcement info is added after the formulas. It uses the same
			// explanations provider and the inherited CodeReferenceManager.
			formulasHelper.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(ctx, this, CodeReferenceManager, xl));

			// The not-checked messages are inserted first and the failure messages second. Both go
			// through the same insertion call that places text before the formulas.
			var notCheckedMessages = GetNotCheckedMessages(ctx, xl);
			FormulasGenerator.InsertFailingInfoBeforeFormulas(notCheckedMessages, formulasHelper);

			// Any message added by the common helpers about failed cone or edge checks here
			// explains why those blocks came back empty.
			var failingInfo = GetFailingInfo(ctx, xl);
			FormulasGenerator.InsertFailingInfoBeforeFormulas(failingInfo, formulasHelper);

			return formulasHelper.GetHtmlContent();
		}

		/// <summary>
		/// Collects failure messages from four common checks in a fixed order. Each helper adds to
		/// the list only when its condition applies, so the list may be empty.
		/// </summary>
		private static List<string> GetFailingInfo(
			BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
		{
			var failingInfo = new List<string>();
			CommonFormulas.AddMessageThatConeCheckInTensionFailed(failingInfo, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatEdgeCheckInShearFailed(failingInfo, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(failingInfo, ctx, explanationsResourceProvider);
			// The third argument is passed as null, and only the results and provider are given to
			// this helper.
			CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(failingInfo, ctx, null, explanationsResourceProvider);
			return failingInfo;
		}

		/// <summary>
		/// Returns at most one message. It is added when the tension force is not zero within 1e-9,
		/// and it lists the checks this generator does not produce.
		/// </summary>
		private static List<string> GetNotCheckedMessages(
			BoltCheckResData ctx, IExplanationsResourceProvider explanationsResourceProvider)
		{
			var failingInfo = new List<string>();
			// For example, a tension force of 1e-12 counts as zero and gives an empty list, while
			// 0.5 adds the message.
			if (!Extension.IsZero(ctx.BoltTensionForce, 1e-9))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(explanationsResourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided") + " "
					+ explanationsResourceProvider.GetString("RelevantTechnicalProductSpecification") + " " + explanationsResourceProvider.GetString("Or") + " "
					+ explanationsResourceProvider.GetString("ItShouldBeAvoidedByProperDetailing") + ":");
				var pullOut = explanationsResourceProvider.GetString("PullOutFailureOfFastener");
				var combined = explanationsResourceProvider.GetString("CombinedPullOutAndConcreteFailure");
				var splitting = explanationsResourceProvider.GetString("ConcreteSplittingFailure");
				var blowout = explanationsResourceProvider.GetString("ConcreteBlowOutFailure");
				// The four tension checks are wrapped as one bullet list after the introductory
				// sentence, which ends with a colon.
				sb.Append(FormulasBlock.UlWrapper(
					FormulasBlock.LiWrapper(pullOut) +
					FormulasBlock.LiWrapper(combined) +
					FormulasBlock.LiWrapper(splitting) +
					FormulasBlock.LiWrapper(blowout)));

				// The shear part follows with its own list. It holds pry-out only, matching the
				// empty pry-out formula method.
				sb.Append(explanationsResourceProvider.GetString("FollowingAnchorChecksInShearAreNotProvided"));
				sb.Append(FormulasBlock.UlWrapper(
					FormulasBlock.LiWrapper(explanationsResourceProvider.GetString("ConcretePryOutFailure"))));
				failingInfo.Add(sb.ToString());
			}
			return failingInfo;
		}
	}
}
