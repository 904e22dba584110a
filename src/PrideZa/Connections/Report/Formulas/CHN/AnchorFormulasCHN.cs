/*
 * Formats already-computed CHN anchor check results from BoltCheckResData into HTML report
 * fragments that carry TeX-style formula strings; no value is calculated here, as every number
 * shown is read from the result object, and the literal factors only appear inside formula text.
 * Each formula method builds a fresh FormulasBlock in the same order: a header with a code
 * reference, a main equation comparing design resistance with design action, a "Where" line,
 * explanations (some with nested ul/li derivations), then GetExplanations, a blank line and the
 * final string. GetFormulas is the entry point: it casts the result, hands this generator object
 * to FormulaHelper to append formulas to a TexGenerator, then adds supplementary reinforcement
 * text and inserts not-checked and failing messages ahead of the formulas. Localized texts come
 * from the two resource providers stored by the constructor. Several overrides return an empty
 * string, so no block is produced for those checks.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using CI;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections;
using PrideZa.Connections.Report;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic;
using PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using PrideZa.SteelCommon.Translations.Explanations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.CHN
{
	/// <summary>
	/// Generator of Anchor formulas for CHN check
	/// </summary>
	class AnchorFormulasCHN : AnchorageFormulasGenerator
	{
		/// <summary>
		/// Source of localized description texts looked up by key; it is also passed on to the
		/// CommonFormulas helpers in GetFormulas and GetFailingInfo.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;
		/// <summary>
		/// Used in this class only to look up the descriptions of the partial safety factors shown
		/// under each check.
		/// </summary>
		private ISharedSettingsResourceProvider sharedSettingsResourceProvider;

		/// <summary>
		/// Stores both providers as given; nothing is checked here, so a null provider only fails
		/// later, on the first GetString call inside a formula method.
		/// </summary>
		public AnchorFormulasCHN(
			IExplanationsResourceProvider explanationsResourceProvider,
			ISharedSettingsResourceProvider sharedSettingsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.sharedSettingsResourceProvider = sharedSettingsResourceProvider;
		}

		#region Generate Formula Methods

		/// <summary>
		/// Builds the steel tension block, N_Rd,s against N_sd.
		/// GetStandOffAnchorAxialTensileCapacityFormula returns this same block for stand-off
		/// anchors.
		/// </summary>
		public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
		{
			// The relation sign states resistance versus action: a unity check of 0.8 gives ">="
			// (resistance at least the force), 1.2 gives "<", and exactly 1.0 still counts as
			// passing and gives ">=".
			string checkValue = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("TensileRes"),
				CodeReferences.CHN.Anchor_Tension);

			// The arguments are laid out as left expression, value, unit, relation, right
			// expression, value, unit; all values go through ToStr with a converter type so they
			// appear in the report's units.
			generator.NewEquation(
					"N_{Rd,s} = \\frac{N_{Rk,s}}{\\gamma_{Rs,N}} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force),
					ForceUnitStr, checkValue, "N_{sd} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr
				);

			// Secondary equation for the characteristic value; f_yk and A_s are listed below so
			// the reader can recompute it.
			generator.NewEquation("N_{Rk,s} = f_{yk} \\cdot A_s =", ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr, false);

			// Everything added with AddNewExplanation after this heading belongs to the "Where"
			// list.
			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			generator.AddNewExplanation("N_{Rk,s} =", ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailure"));
			// The safety factor is a bare coefficient, so the unit argument is null.
			generator.AddNewExplanation("\\gamma_{Rs,N} =", ToStr(ctx.GammaRsN_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInTension"));
			generator.AddNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt"));
			generator.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
				explanationsResourceProvider.GetString("AbTensile"));

			// Called after all explanations are added; the same order (explanations,
			// GetExplanations, blank line, GetFormulasBlock) holds in each formula method here.
			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the concrete cone breakout block for the anchor group, with nested derivations
		/// for N_Rk,c^0, A_c,N^0 and the three psi factors.
		/// </summary>
		public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
		{
			// When the cone check in tension failed there is nothing to show here; GetFailingInfo
			// passes the same result to a CommonFormulas helper for the cone-failure message
			// instead.
			if (ctx.ConcreteConeCheckInTensionFailed)
			{
				return string.Empty;
			}



			// The group tension FtAnc is compared, not a single anchor force, so the unity check
			// used is the cone one.
			string checkValue = ctx.UnityCheckConeTensionRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("TensionBreakoutRes"),
				CodeReferences.CHN.Anchor_TensionBreakout);

			// Note listing which anchors form the group (ListOfAncAnchorIDs); its text comes from
			// the static Explanations class rather than from the provider.
			generator.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(Explanations.TensionBreakoutGroupCheck, ctx.ListOfAncAnchorIDs), asNote: true);

			generator.NewEquation(
					"N_{Rd,c} = \\frac{N_{Rk,c}}{\\gamma_{Rc,N}} =", ToStr(ctx.ConeBreakoutResistance, ConverterType.Force),
					ForceUnitStr, checkValue, "N_{sd}^g =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr
				);

			// The product form names all factors that are explained further down in the same
			// order: N_Rk,c^0, A_c,N, A_c,N^0, psi_s,N, psi_re,N, psi_ec,N.
			string eq = "N_{Rk,c} = N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{A_{c,N}^0} \\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} =";
			generator.NewEquation(eq, ToStr(ctx.Nrkc, ConverterType.Force), ForceUnitStr, false);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));


			generator.AddNewExplanation("N_{sd}^g =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"));

			// Stays empty unless h_ef is reduced, so the concatenation that builds heffLi adds
			// nothing in the ordinary case.
			string heffEq = string.Empty;
			string heffReductionExpl;

			// With a reduced h_ef the formula text gains a trailing "- h_ef,red" term and a
			// separate line with the reduction value; both variants show the same resulting
			// ctx.Heff.
			if (ctx.IsHeffReduced)
			{
				heffReductionExpl = FormulasBlock.GetNewExplanation(
				"h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{max}}{3})) - h_{ef,red} =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower());



				heffEq = FormulasBlock.GetNewExplanation("h_{ef,red} =", ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr,
					explanationsResourceProvider.GetString("heffReduction"));
			}
			else
			{
				// Unreduced case: h_ef is the smaller of h_emb and the larger of c_a,max/1.5 and
				// s_max/3, e.g. h_emb 200, c_a,max 150 and s_max 240 give min(200, max(100, 80)) =
				// 100.
				heffReductionExpl = FormulasBlock.GetNewExplanation(
				"h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{max}}{3})) =", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower());
			}





			// These three inputs are shared by both h_ef variants and are nested under the h_ef
			// line.
			string hembEq = FormulasBlock.GetNewExplanation("h_{emb} = ", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("EmbedmentDepth"));
			string caEq = FormulasBlock.GetNewExplanation("c_{a,max}= ", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("caMax"));
			string sEq = FormulasBlock.GetNewExplanation("s_{max}= ", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("sMax"));

			// h_ef line followed by a nested list of h_emb, c_a,max, s_max and, if present,
			// h_ef,red; the whole piece is nested again under N_Rk,c^0.
			var heffLi = heffReductionExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hembEq + caEq + sEq + heffEq));

			// 7.0 for cracked concrete and 9.8 otherwise; this value is only typeset in the
			// formula text, while the N_Rk,c^0 shown comes from ctx.Nrkc0.
			var smallK = ctx.CrackedConcrete ? 7.0 : 9.8;

			string nrk0Formula;
			// The cube strength decides which formula text is shown: with the reduction f_cu,k
			// appears multiplied by 0.95 under the root, otherwise unscaled.
			if (CalculatorUtil.UseReductionForConcreteCompressionStrengthCHN(ctx.ConcreteCubeStrength))
			{
				nrk0Formula = FormulasBlock.GetNewFormula("N_{Rk,c}^0 = " + ToStr(smallK, true) + " \\cdot \\sqrt{" + ToStr(0.95, true) + "\\cdot f_{cu,k}} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}",
				explanationsResourceProvider.GetString("Where").ToLower());
			}
			else
			{
				nrk0Formula = FormulasBlock.GetNewFormula("N_{Rk,c}^0 = " + ToStr(smallK, true) + " \\cdot \\sqrt{f_{cu,k}} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}",
				explanationsResourceProvider.GetString("Where").ToLower());
			}



			string fcuEq = FormulasBlock.GetNewExplanation("f_{cu,k} =", ToStr(ctx.ConcreteCubeStrength, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("ConcreteCubicCharacteristicStrength"));
			// Three levels of nesting: description text, then the N_Rk,c^0 formula, then a list
			// with f_cu,k and the h_ef block (which holds its own sub-list).
			string nrk0Expl = explanationsResourceProvider.GetString("Nrkc") + FormulasBlock.UlWrapper(nrk0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fcuEq + heffLi)));

			// The nested derivation string goes in as the description of the bold N_Rk,c^0 entry.
			generator.AddNewExplanation("N_{Rk,c}^0 =", ToStr(ctx.Nrkc0, ConverterType.Force), ForceUnitStr, nrk0Expl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acn"));


			// Plain h_ef line reused under both A_c,N^0 and psi_re,N so the reader sees the value
			// next to each formula.
			string hefEq = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("heff"));
			// For h_ef = 100 mm the formula gives (3·100)^2 = 90000 mm²; the displayed value is
			// ctx.Acn0.
			var acn0Formula = FormulasBlock.GetNewFormula("A_{c,N}^0 = \\left( " + ToStr(3.0, true) + " \\cdot h_{ef} \\right)^2",
				explanationsResourceProvider.GetString("Where").ToLower());
			string acn0Expl = explanationsResourceProvider.GetString("Acn0") + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefEq)));


			generator.AddNewExplanation("A_{c,N}^0 =", ToStr(ctx.Acn0, ConverterType.Area), AreaUnitStr, acn0Expl, asBold: true, removeDecimalsToTwo: true);

			// Critical edge distance 1.5·h_ef, e.g. 150 mm for h_ef = 100 mm; it is built here but
			// placed under psi_s,N.
			string eccrnEq = FormulasBlock.GetNewExplanation("c_{cr,N} = " + ToStr(1.5, true) + "\\cdot h_{ef} =", ToStr(ctx.EdgeDistanceCcrn, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("cCrN_SNIP"));

			// With c = 75 mm and c_cr,N = 150 mm the formula gives 0.7 + 0.3·0.5 = 0.85; any ratio
			// of 1 or more is capped at 1.
			var psiSnFormula = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + " + " + ToStr(0.3, true) + "\\cdot \\frac{c}{c_{cr,N}} \\le 1",
				explanationsResourceProvider.GetString("Where").ToLower());

			// The c in psi_s,N is the smallest edge distance, CaMin.
			string cEq = FormulasBlock.GetNewExplanation("c=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("Cmin"));
			string psiSnExpl = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(cEq + eccrnEq)));

			generator.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, ConverterType.Coefficient), null, psiSnExpl, asBold: true, removeDecimalsToTwo: true);



			// 0.5 + h_ef/200 with h_ef in millimetres: h_ef = 60 gives 0.8, h_ef = 100 reaches the
			// cap of 1.
			var psiRenFormula = FormulasBlock.GetNewFormula("\\psi_{re,N} =" + ToStr(0.5, true) + " + \\frac{h_{ef}}{200} \\le 1",
				explanationsResourceProvider.GetString("Where").ToLower());
			string psiRenExpl = explanationsResourceProvider.GetString("psiRen") + FormulasBlock.UlWrapper(psiRenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefEq)));

			generator.AddNewExplanation("\\psi_{re,N} =", ToStr(ctx.PsiRen, ConverterType.Coefficient), null, psiRenExpl, asBold: true, removeDecimalsToTwo: true);

			// Critical spacing 3·h_ef, listed under psi_ec,N as the divisor for both eccentricity
			// factors.
			string scrnEq = FormulasBlock.GetNewExplanation("s_{cr,N} = " + ToStr(3.0, true) + "\\cdot h_{ef} =",
			ToStr(ctx.SpacingScrn, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sCrN_SNIP"));

			// The eccentricity factor is the product of separate x and y factors, each explained
			// with its own eccentricity.
			string psiEcnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ec,N,x} \\cdot \\psi_{ec,N,y}", explanationsResourceProvider.GetString("Where").ToLower());
			// With e_N,x = 30 mm and s_cr,N = 300 mm the x factor is 1/(1 + 2·0.1) ≈ 0.833; zero
			// eccentricity gives 1.
			string psiEcnXEq = FormulasBlock.GetNewExplanation("\\psi_{ec,N,x} = \\frac{1}{1 + 2 \\cdot \\frac{e_{N,x}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNx, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("psiEcnX"));

			string psiEcnYEq = FormulasBlock.GetNewExplanation("\\psi_{ec,N,y} = \\frac{1}{1 + 2 \\cdot \\frac{e_{N,y}}{s_{cr,N}}} =", ToStr(ctx.PsiEcNy, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("psiEcnY"));

			string eccNxEq = FormulasBlock.GetNewExplanation("e_{N,x} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("eNx"));
			string eccNyEq = FormulasBlock.GetNewExplanation("e_{N,y} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("eNy"));
			// The description text is taken from the "psiEcn_AUS" resource key; the nested list
			// holds both factors, both eccentricities and s_cr,N.
			string psiEcnExpl = explanationsResourceProvider.GetString("psiEcn_AUS") +
				FormulasBlock.UlWrapper(psiEcnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(psiEcnXEq + eccNxEq + psiEcnYEq + eccNyEq + scrnEq)));

			generator.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.Coefficient), null, psiEcnExpl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("\\gamma_{Rc,N} =", ToStr(ctx.GammaRcN_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcreteBreakoutInTension"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// No pull-out formula is produced; GetNotCheckedMessages lists pull-out failure among the
		/// tension checks not provided whenever the tension force is nonzero.
		/// </summary>
		public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// No blow-out formula either; blow-out is likewise named in the not-provided list of
		/// GetNotCheckedMessages.
		/// </summary>
		public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Only the Mortar contact type selects the lever-arm variant; every other contact type
		/// uses the plain steel shear block.
		/// </summary>
		public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
		{
			if (ctx.BasePlateContactType != BasePlateContactType.Mortar)
			{
				return GetAnchorSteelShearResistanceFormulaWithoutLeverArm(ctx);
			}
			else
			{
				return GetAnchorSteelShearResistanceFormulaWithLeverArm(ctx);
			}
		}

		/// <summary>
		/// Plain steel shear: V_Rk,s = 0.5·f_yk·A_s, e.g. f_yk = 640 MPa and A_s = 245 mm² give
		/// 78400 N. GetStandOffAnchorShearCapacityFormula returns this block too, whatever the
		/// contact type.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaWithoutLeverArm(BoltCheckResData ctx)
		{
			string checkValue = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("ShearRes"),
				CodeReferences.CHN.Anchor_Shear);

			generator.NewEquation(
					"V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Rs,V}} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force),
					ForceUnitStr, checkValue, "V_{sd} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr
				);

			// The 0.5 factor is only typeset; the value shown is ctx.Vrks.
			generator.NewEquation("V_{Rk,s} = " + ToStr(0.5, true) + "\\cdot f_{yk} \\cdot A_s =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			generator.AddNewExplanation("V_{Rk,s} =", ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailure"));
			generator.AddNewExplanation("\\gamma_{Rs,V} =", ToStr(ctx.GammaRsV_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInShear"));
			generator.AddNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt"));
			generator.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
				explanationsResourceProvider.GetString("AbTensile"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Steel shear with lever arm: the design value is the smaller of V_Rk,s1 (pure shear) and
		/// V_Rk,s2 (bending over l_0), divided by gamma_Rs,V.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaWithLeverArm(BoltCheckResData ctx)
		{
			string checkValue = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("ShearRes"),
				CodeReferences.CHN.Anchor_Shear_LeverArm);

			generator.NewEquation(
					"V_{Rd,s} = \\frac{ \\min( V_{Rk,s1};V_{Rk,s2} )}{\\gamma_{Rs,V}} =", ToStr(ctx.BoltShearResistanceAnchorLeverArm, ConverterType.Force),
					ForceUnitStr, checkValue, "V_{sd} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr
				);

			generator.NewEquation("V_{Rk,s1} = " + ToStr(0.5, true) + "\\cdot f_{yk} \\cdot A_s =", ToStr(ctx.Vrks1, ConverterType.Force), ForceUnitStr, false);
			// V_Rk,s2 grows with alpha_M and M_Rk,s and falls with a longer lever arm l_0.
			generator.NewEquation("V_{Rk,s2} = \\frac{\\alpha_M \\cdot M_{Rk,s}}{l_0} =", ToStr(ctx.Vrks2, ConverterType.Force), ForceUnitStr, false);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			generator.AddNewExplanation("V_{Rk,s1} =", ToStr(ctx.Vrks1, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailureWithoutLeverArm"));
			generator.AddNewExplanation("V_{Rk,s2} =", ToStr(ctx.Vrks2, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("CharacteristicResistanceOfFastenerInCaseOfSteelFailureWithLeverArm"));
			generator.AddNewExplanation("\\gamma_{Rs,V} =", ToStr(ctx.GammaRsV_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInShear"));
			generator.AddNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt"));
			generator.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
			generator.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_AlphaM"));

			// Bending resistance reduced by tension use: with N_sd/N_Rd,s = 0.25 the result is
			// 0.75·M_Rk,s^0; the two inputs are nested beneath.
			string mrksEq = FormulasBlock.GetNewFormula("M_{Rk,s} = M_{Rk,s}^0 \\cdot \\left( 1 - \\frac{N_{sd}}{N_{Rd,s}} \\right)",
				explanationsResourceProvider.GetString("Where").ToLower());
			string nsdEq = FormulasBlock.GetNewExplanation("N_{sd} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileForce"));
			string nrsdEq = FormulasBlock.GetNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileStrength"));
			string mrksExpl = explanationsResourceProvider.GetString("Mrks") + FormulasBlock.UlWrapper(mrksEq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(nsdEq + nrsdEq)));

			generator.AddNewExplanation("M_{Rk,s} =", ToStr(ctx.Mrks, ConverterType.Moment), MomentUnitStr, mrksExpl, asBold: true, removeDecimalsToTwo: true);

			// M_Rk,s^0 = 1.2·W_el·f_yk; W_el, the diameter and f_yk are listed beneath it.
			var mrks0Formula = FormulasBlock.GetNewFormula("M_{Rk,s}^0 =" + ToStr(1.2, true) + "\\cdot W_{el} \\cdot f_{yk}",
				explanationsResourceProvider.GetString("Where").ToLower());
			// ShearPlaneThread only switches the W_el text between d_s and d; the value is
			// ctx.ElasticSectionModulus either way. For d = 20 mm the formula gives π·8000/32 ≈
			// 785 mm³.
			string welEq = FormulasBlock.GetNewExplanation(ctx.ShearPlaneThread ?
			"W_{el} = \\frac{\\pi \\cdot d_s^3}{32} =" :
			"W_{el} = \\frac{\\pi \\cdot d^3}{32} =", ToStr(ctx.ElasticSectionModulus, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Wel"));
			// Uses the same flag as W_el so the listed diameter (full d or thread-reduced d_s)
			// matches the formula above it.
			string dEq = !ctx.ShearPlaneThread ? FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameter")) :
				FormulasBlock.GetNewExplanation("d_s = ", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameterReducedByThreads"));
			string fyEq = FormulasBlock.GetNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt"));
			string mrks0Expl = explanationsResourceProvider.GetString("Mrks0") + FormulasBlock.UlWrapper(mrks0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(welEq + dEq + fyEq)));

			generator.AddNewExplanation("M_{Rk,s}^0 =", ToStr(ctx.Mrks0, ConverterType.Moment), MomentUnitStr, mrks0Expl, asBold: true, removeDecimalsToTwo: true);

			// Lever arm 0.5·d + t_g + t_p/2, e.g. d = 20, t_g = 30 and t_p = 20 mm give 10 + 30 +
			// 10 = 50 mm.
			var l0Formula = FormulasBlock.GetNewFormula("l_0 =" + ToStr(0.5, true) + "\\cdot d + t_g + \\frac{t_p}{2} =", explanationsResourceProvider.GetString("Where").ToLower());

			// l_0 always lists the full diameter, independent of ShearPlaneThread.
			string l0dEq = FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameter"));
			string l0tgEq = FormulasBlock.GetNewExplanation("t_g = ", ToStr(ctx.GroutTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("GroutThickness"));
			string l0tpEq = FormulasBlock.GetNewExplanation("t_p = ", ToStr(ctx.BasePlateTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"));
			string l0Expl = explanationsResourceProvider.GetString("leverArmShear") + FormulasBlock.UlWrapper(l0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(l0dEq + l0tgEq + l0tpEq)));

			generator.AddNewExplanation("l_0 =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, l0Expl, asBold: true, removeDecimalsToTwo: true);

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the concrete edge (shear breakout) block for the anchor group, with nested
		/// derivations of V_Rk,c^0, A_c,V^0 and the psi factors.
		/// </summary>
		public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
		{
			// Nothing is shown when the edge check failed or when the breakout resistance is zero;
			// the failed case is reported through GetFailingInfo instead.
			if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance.IsZero())
			{
				return string.Empty;
			}

			string checkValue = ctx.UnityCheckConcreteShearBreakOutRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutRes_EN"),
				CodeReferences.CHN.Anchor_ShearBreakout);
			// Group note with the anchors in ListOfAvcAnchorIDs; here the note text comes from the
			// provider key.
			generator.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("ShearBreakoutGroupCheck_EN"), ctx.ListOfAvcAnchorIDs), asNote: true);



			// The action is the shear on the critical segment, not the total bolt shear.
			generator.NewEquation(
				"V_{Rd,c} = \\frac{V_{Rk,c}}{\\gamma_{Rc,V}} =", ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr,
				checkValue, "V_{sd}^g =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);

			// In a verbatim string the line break and tabs become part of the equation text,
			// between the A_c,V ratio and the psi factors.
			generator.NewEquation(
@"V_{Rk,c} = V_{Rk,c}^0 \cdot \frac{A_{c,V}}{A_{c,V}^0}
										\cdot \psi_{s,V} \cdot \psi_{h,V} \cdot \psi_{\alpha,V} \cdot \psi_{re,V} \cdot \psi_{ec,V} =", ToStr(ctx.Vrkc, ConverterType.Force), ForceUnitStr, false);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			generator.AddNewExplanation("V_{sd}^g =",
				ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("Vg"));

			// l_f = min(h_ef, 8·d): h_ef = 150 mm and d = 16 mm give min(150, 128) = 128 mm.
			string lfEq = FormulasBlock.GetNewExplanation("l_f = \\text{min} \\left( h_{ef}, 8 \\cdot d \\right) =",
			ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf"), explanationsResourceProvider.GetString("Where").ToLower());
			string hefEq = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("EmbedmentDepth"));
			string dEq = FormulasBlock.GetNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr,
				explanationsResourceProvider.GetString("dAnc"));

			// l_f line followed by its two inputs in a nested list, placed inside the V_Rk,c^0
			// derivation.
			string lfLi = lfEq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hefEq + dEq));
			// 1.35 for cracked and 1.9 for uncracked concrete; like the tension case this constant
			// is only typeset, the value shown is ctx.Vrkc0.
			double smallK = ctx.CrackedConcrete ? 1.35 : 1.9;

			string vrk0Formula;
			// Same cube-strength test as the cone block, choosing whether f_cu,k appears with the
			// 0.95 factor.
			if (CalculatorUtil.UseReductionForConcreteCompressionStrengthCHN(ctx.ConcreteCubeStrength))
			{
				vrk0Formula = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = " + ToStr(smallK, true) + " \\cdot d^\\alpha \\cdot l_{f}^\\beta \\cdot \\sqrt{" + ToStr(0.95, true) + "\\cdot f_{cu,k}} \\cdot c_1^{" + ToStr(1.5, true) + "}",
				explanationsResourceProvider.GetString("Where").ToLower());
			}
			else
			{
				vrk0Formula = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = " + ToStr(smallK, true) + " \\cdot d^\\alpha \\cdot l_{f}^\\beta \\cdot \\sqrt{f_{cu,k}} \\cdot c_1^{" + ToStr(1.5, true) + "}",
				explanationsResourceProvider.GetString("Where").ToLower());
			}

			// alpha = 0.1·(l_f/c_1)^0.5: l_f = 128 mm and c_1 = 200 mm give 0.1·0.8 = 0.08.
			string alphaEq = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{l_f}{c_1} \\right) ^{" + ToStr(0.5, true) + "} =",
				ToStr(ctx.CoeffAlpha, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffAlpha"));
			// beta = 0.1·(d/c_1)^0.2: d = 16 mm and c_1 = 200 mm give 0.1·0.08^0.2 ≈ 0.060.
			string betaEq = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{d}{c_1} \\right) ^{" + ToStr(0.2, true) + "} =",
				ToStr(ctx.CoeffBeta, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffBeta"));

			string fcuEq = FormulasBlock.GetNewExplanation("f_{cu,k} =", ToStr(ctx.ConcreteCubeStrength, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("ConcreteCubicCharacteristicStrength"));

			// When c_1 was reduced for the area calculation the line also shows the bound
			// max(h/1.5, c_2,max/1.5, s_2,max/3); this same string is reused under A_c,V^0,
			// psi_s,V, psi_h,V and psi_ec,V, so the bound appears there as well.
			string c1ShearBreakoutEq = ctx.IsCa1ReducedInAvcCalculation
				? FormulasBlock.GetNewConstrainedExplanation("c_1 =", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr,
				"\\le \\text{max} \\left( \\frac{h}{" + ToStr(1.5, true) + "}, \\frac{c_{2,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{2,max}}{3} \\right)", explanationsResourceProvider.GetString("c1ShearBreakOut"))
				: FormulasBlock.GetNewExplanation("c_1 =", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1ShearBreakOut"));

			// Holds the inputs of that bound only in the reduced case; otherwise it adds nothing
			// to the V_Rk,c^0 list.
			string c1rec = string.Empty;

			// Built unconditionally because psi_h,V needs the member height even when c_1 is not
			// reduced.
			var hcEq = FormulasBlock.GetNewExplanation("h =", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"));

			// The bound's inputs h, c_2,max and s_2,max are listed only when the reduction
			// applies.
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				string caPerpEq = FormulasBlock.GetNewExplanation("c_{2,max} =", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2max"));
				string sShearBreakoutEq = FormulasBlock.GetNewExplanation("s_{2,max} =", ToStr(ctx.SshearBreakout, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("spacingMaxFastenerGroup"));
				c1rec = hcEq + caPerpEq + sShearBreakoutEq;
			}

			// Order of the nested list: d, alpha, l_f with its inputs, beta, f_cu,k, c_1 and, if
			// reduced, the bound's inputs.
			string vrkc0TitleExpl = explanationsResourceProvider.GetString("Vrkc0") +
				FormulasBlock.UlWrapper(vrk0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dEq + alphaEq + lfLi + betaEq + fcuEq + c1ShearBreakoutEq + c1rec)));

			generator.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0, ConverterType.Force), ForceUnitStr, vrkc0TitleExpl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acv"));

			// A_c,V^0 = 4.5·c_1²: c_1 = 200 mm gives 180000 mm².
			var acv0Formula = FormulasBlock.GetNewFormula("A_{c,V}^0 =" + ToStr(4.5, true) + "\\cdot c_1^2",
				explanationsResourceProvider.GetString("Where").ToLower());
			string acv0Expl = explanationsResourceProvider.GetString("Acv0") + FormulasBlock.UlWrapper(acv0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1ShearBreakoutEq)));

			generator.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, ConverterType.Area), AreaUnitStr, acv0Expl, asBold: true, removeDecimalsToTwo: true);

			string c2ShearBreakout = FormulasBlock.GetNewExplanation("c_2=", ToStr(ctx.C2, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("c2"));

			// With c_2 = 150 mm and c_1 = 200 mm the formula gives 0.7 + 0.3·150/300 = 0.85; the
			// cap is 1.
			var psiSvFormula = FormulasBlock.GetNewFormula("\\psi_{s,V} =" + ToStr(0.7, true) + "+" +
				ToStr(0.3, true) + "\\cdot \\frac{c_2}{" + ToStr(1.5, true) + "\\cdot c_1} \\le 1",
				explanationsResourceProvider.GetString("Where").ToLower());
			// The description text here comes from the "psiSn" key.
			string psiSvExpl = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1ShearBreakoutEq + c2ShearBreakout)));

			generator.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, ConverterType.Coefficient), null, psiSvExpl, asBold: true, removeDecimalsToTwo: true);

			// (1.5·c_1/h)^0.5 with a lower limit of 1: c_1 = h = 200 mm gives √1.5 ≈ 1.22, a thick
			// member with h = 600 mm falls below 1 and is lifted to 1.
			var psiHvFormula = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\left( \\frac{" + ToStr(1.5, true) + "\\cdot c_1}{h} \\right) ^{" + ToStr(0.5, true) + "} \\ge 1",
				explanationsResourceProvider.GetString("Where").ToLower());
			string psiHvExpl = explanationsResourceProvider.GetString("psiHv") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hcEq + c1ShearBreakoutEq)));

			generator.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.Coefficient), null, psiHvExpl, asBold: true, removeDecimalsToTwo: true);


			// alpha_V = 0° gives 1 and alpha_V = 90° gives 1/0.4 = 2.5; the verbatim part keeps
			// its line break inside the formula text.
			var psialphaFormula = FormulasBlock.GetNewFormula(@"\psi_{\alpha,V} = \sqrt{\frac{1}{(\cos \alpha_V)^2 
										+ (" + ToStr(0.4, true) + " \\cdot \\sin \\alpha_V)^2}} \\ge 1",
				explanationsResourceProvider.GetString("Where").ToLower());
			string alphaVEq = FormulasBlock.GetNewExplanation("\\alpha_V =", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, explanationsResourceProvider.GetString("alphaVaus"));
			string psiAlphaVExpl = explanationsResourceProvider.GetString("psiAlphaV") +
				FormulasBlock.UlWrapper(psialphaFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alphaVEq)));

			generator.AddNewExplanation(@"\psi_{\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.Coefficient), null, psiAlphaVExpl, asBold: true, removeDecimalsToTwo: true);

			// psi_re,V is listed with a description only, without a formula or sub-list.
			generator.AddNewExplanation("\\psi_{re,V} =", ToStr(ctx.PsiRev, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("psiRev"), removeDecimalsToTwo: true);

			// e_V = 0 gives 1; e_V = 150 mm with c_1 = 200 mm gives 1/(1 + 300/600) ≈ 0.667.
			var psiEcvFormula = FormulasBlock.GetNewFormula(@"\psi_{ec,V} = \frac{1}{1 + \frac{2 \cdot e_V}{3 \cdot c_1}} \le 1",
				explanationsResourceProvider.GetString("Where").ToLower());
			string eccVEq = FormulasBlock.GetNewExplanation("e_V =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eV"));
			string psiEcvExpl = explanationsResourceProvider.GetString("psiEcv") + FormulasBlock.UlWrapper(psiEcvFormula +
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(eccVEq + c1ShearBreakoutEq)));

			generator.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.Coefficient), null, psiEcvExpl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("\\gamma_{Rc,V}=", ToStr(ctx.GammaRcV_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcreteEdgeFailure"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the pryout block: V_Rk,cp = k·N_Rk,c, compared with the group shear
		/// ShearBreakOutForce. Unlike the breakout blocks it has no early return for failed or zero
		/// results.
		/// </summary>
		public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.UnityCheckPryOutfailureResistanceRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("PryoutRes"),
				CodeReferences.CHN.Anchor_Pryout);
			// The second argument true is passed for the group note, matching the asNote argument
			// used for the breakout notes.
			generator.NewPlainHtml(explanationsResourceProvider.GetString("PryoutGroupCheck"), true);

			generator.NewEquation("V_{Rd,cp} = \\frac{V_{Rk,cp}}{\\gamma_{Rcp}} =", ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force),
				ForceUnitStr, checkValue, "V_{sd}^g =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);

			// With k = 2 and N_Rk,c = 40 kN the formula gives 80 kN; N_Rk,c here is
			// ctx.NrkcDefault, not the Nrkc shown in the cone block.
			generator.NewEquation("V_{Rk,cp} = k \\cdot N_{Rk,c} =", ToStr(ctx.Vrkcp, ConverterType.Force), ForceUnitStr, false);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			generator.AddNewExplanation("k =", ToStr(ctx.CoeffK8, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("EN_CoeffK8"));

			generator.AddNewExplanation("N_{Rk,c} =", ToStr(ctx.NrkcDefault, ConverterType.Force), ForceUnitStr,
				explanationsResourceProvider.GetString("NrkcDefault"));

			generator.AddNewExplanation("\\gamma_{Rcp}=", ToStr(ctx.GammaRcp_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForConcretePryoutFailure"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}



		/// <summary>
		/// No separate tension-shear interaction formula; the steel and concrete interactions are
		/// produced by their own overrides below.
		/// </summary>
		public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Stand-off anchors in tension reuse the ordinary steel tension block unchanged.
		/// </summary>
		public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelTensionResistanceFormula(ctx);
		}

		public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.UnityCheckCompression <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("StandoffCompressiveRes"),
				CodeReferences.CHN.StandOffCompression);

			// The action is the absolute value of BoltTensionForce, so the compressive force is
			// printed without its sign.
			generator.NewEquation(
					"N_{c,Rd,s} = \\frac{\\varphi \\cdot A_s \\cdot f_{yk}}{\\gamma_{Rs,N}} =", ToStr(ctx.CompressionResistance, ConverterType.Force),
					ForceUnitStr, checkValue, "N_{c,sd} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr
				);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// lambda_n up to 0.215 selects the simple form 1 − alpha_1·lambda_n², e.g. 0.2; a
			// value such as 0.3 selects the closed-form root that needs alpha_2 and alpha_3.
			bool isLambdaLower = ctx.lambdaN <= 0.215;
			string phiEq = isLambdaLower
				? FormulasBlock.GetNewFormula("\\varphi = 1 - \\alpha_{1} \\cdot \\lambda_{n}^2", explanationsResourceProvider.GetString("Where").ToLower())
				: FormulasBlock.GetNewFormula("\\varphi = \\frac{1}{2 \\cdot \\lambda_{n}^2} \\cdot \\left[ \\left( \\alpha_{2} + \\alpha_{3} \\cdot \\lambda_{n} + \\lambda_{n}^2 \\right) - \\sqrt{\\left( \\alpha_{2} + \\alpha_{3} \\cdot \\lambda_{n} + \\lambda_{n}^2 \\right)^2 - 4 \\cdot \\lambda_{n}^2} \\right]", PrideZa.SteelCommon.Translations.Explanations.Explanations.Where.ToLower());
			// One description, "CoefficientForClass" formatted with "c", is reused for all three
			// alpha entries.
			string alpha1Eq = string.Format(explanationsResourceProvider.GetString("CoefficientForClass"), "c");

			// Index 0 is always read, so the coefficient array needs at least one entry; indices 1
			// and 2 are read only above the 0.215 threshold.
			string phiLi = FormulasBlock.GetNewExplanation("\\alpha_{1} =", ToStr(ctx.CoefficientsAlphaForStabilityFactor_CHN[0], ConverterType.Coefficient), null, alpha1Eq);

			string alpha2Li = string.Empty;
			string alpha3Li = string.Empty;

			// alpha_2 and alpha_3 stay empty strings in the simple case, so the nested list then
			// holds alpha_1 only.
			if (!isLambdaLower)
			{
				alpha2Li = FormulasBlock.GetNewExplanation("\\alpha_{2} =", ToStr(ctx.CoefficientsAlphaForStabilityFactor_CHN[1], ConverterType.Coefficient), null, alpha1Eq);
				alpha3Li = FormulasBlock.GetNewExplanation("\\alpha_{3} =", ToStr(ctx.CoefficientsAlphaForStabilityFactor_CHN[2], ConverterType.Coefficient), null, alpha1Eq);
			}

			string phiExpl = explanationsResourceProvider.GetString("BucklingReductionFactor") + FormulasBlock.UlWrapper(phiEq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(phiLi + alpha2Li + alpha3Li)));

			generator.AddNewExplanation("\\varphi =", ToStr(ctx.StandOffPhi, ConverterType.Coefficient), null, phiExpl, asBold: true, removeDecimalsToTwo: true);

			// Normalized slenderness shown from ctx.lambdaN, the same value that picked the phi
			// formula above.
			generator.AddNewExplanation("\\lambda_n = \\frac{\\lambda}{\\pi} \\cdot \\sqrt{\\frac{f_{yk}}{E}} =", ToStr(ctx.lambdaN, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("StandOffLambda_EN"));

			generator.AddNewExplanation("\\lambda = \\frac{l_{cr}}{i} =", ToStr(ctx.lambda, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("lambdaSlender"));

			// Buckling length twice the lever arm: l_0 = 50 mm gives l_cr = 100 mm.
			generator.AddNewExplanation("l_{cr} = 2 \\cdot l_0 =", ToStr(ctx.le, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("StandOffLcr_EN"));

			// Same lever-arm formula as the shear case but without the trailing "=", and t_g is
			// described with the stand-off gap text.
			string l0Formula = FormulasBlock.GetNewFormula("l_0 =" + ToStr(0.5, true) + "\\cdot d + t_g + \\frac{t_p}{2}",
				explanationsResourceProvider.GetString("Where").ToLower());

			string l0dEq = FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameter"));
			string l0gEx = FormulasBlock.GetNewExplanation("t_g = ", ToStr(ctx.GroutTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("StandOffGap"));
			string l0tpEq = FormulasBlock.GetNewExplanation("t_p = ", ToStr(ctx.BasePlateTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"));
			string l0Expl = explanationsResourceProvider.GetString("leverArmShear") + FormulasBlock.UlWrapper(l0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(l0dEq + l0gEx + l0tpEq)));

			generator.AddNewExplanation("l_0 =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, l0Expl, asBold: true, removeDecimalsToTwo: true);

			// Radius of gyration is printed from ctx.r using the thickness converter.
			generator.AddNewExplanation("i = \\sqrt{\\frac{I}{A_s}} =", ToStr(ctx.r, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("rGyration"));

			// I = π·d_s⁴/64 uses the thread-reduced diameter: d_s = 20 mm gives about 7854 mm⁴.
			string isFormula = FormulasBlock.GetNewFormula(@"I = \frac{\pi \cdot d_s^4}{64}", explanationsResourceProvider.GetString("Where").ToLower());
			string dsEq = FormulasBlock.GetNewExplanation("d_s =", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"));
			string isExpl = explanationsResourceProvider.GetString("I") + FormulasBlock.UlWrapper(isFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dsEq)));

			generator.AddNewExplanation("I =", ToStr(ctx.Is, ConverterType.Length4), Length4UnitStr, isExpl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("As"));
			generator.AddNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"));
			generator.AddNewExplanation("E =", ToStr(ctx.ConnectorE, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("E"));

			generator.AddNewExplanation("\\gamma_{Rs,N} =", ToStr(ctx.GammaRsN_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInTension"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}
		/// <summary>
		/// Stand-off shear always uses the plain shear block, whatever the contact type.
		/// </summary>
		public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
		{
			return GetAnchorSteelShearResistanceFormulaWithoutLeverArm(ctx);
		}

		/// <summary>
		/// Builds the stand-off bending block; the header reuses the Anchor_Shear code reference,
		/// and M_Rk,s is shown from ctx.Mrks0 without the tension reduction used in the lever-arm
		/// shear block.
		/// </summary>
		public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.UnityCheckBending <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("StandoffBendingRes"),
				CodeReferences.CHN.Anchor_Shear);

			generator.NewEquation(
					"M_{Rd,s} = \\frac{M_{Rk,s}}{\\gamma_{Rs,V}} =", ToStr(ctx.MomentResistance, ConverterType.Moment),
					MomentUnitStr, checkValue, "M_{sd} =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr
				);

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));


			var mrks0Formula = FormulasBlock.GetNewFormula("M_{Rk,s} =" + ToStr(1.2, true) + "\\cdot W_{el} \\cdot f_{yk}", explanationsResourceProvider.GetString("Where").ToLower());
			// As in the lever-arm shear block, ShearPlaneThread chooses the W_el text and the
			// matching diameter line.
			string welEq = FormulasBlock.GetNewExplanation(ctx.ShearPlaneThread ?
			"W_{el} = \\frac{\\pi \\cdot d_s^3}{32} =" :
			"W_{el} = \\frac{\\pi \\cdot d^3}{32} =", ToStr(ctx.ElasticSectionModulus, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Wel"));
			string dEq = !ctx.ShearPlaneThread ? FormulasBlock.GetNewExplanation("d = ", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameter")) :
				FormulasBlock.GetNewExplanation("d_s = ", ToStr(ctx.ConnectorDiameterReducedByThread, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameterReducedByThreads"));
			string fyEq = FormulasBlock.GetNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
				explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt"));
			string mrks0Expl = explanationsResourceProvider.GetString("CharacteristicBendingResistanceOfSingleFastener") + FormulasBlock.UlWrapper(mrks0Formula +
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(welEq + dEq + fyEq)));

			generator.AddNewExplanation("M_{Rk,s} =", ToStr(ctx.Mrks0, ConverterType.Moment), MomentUnitStr, mrks0Expl, asBold: true, removeDecimalsToTwo: true);

			generator.AddNewExplanation("\\gamma_{Rs,V} =", ToStr(ctx.GammaRsV_CHN, ConverterType.Coefficient), null,
				sharedSettingsResourceProvider.GetString("PartialSafetyFactorForSteelFailureInShear"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Linear steel interaction for stand-off anchors. Here the relation compares the sum with
		/// 1, so a value of 0.9 gives "&lt;=" and 1.1 gives "&gt;".
		/// </summary>
		public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.InteractionTensionShearSteel <= 1.0
				? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("InteractionOfLoading"));
			// Only a positive BoltTensionForce selects the tension terms; zero or negative values
			// show the compression terms with N_c,Rd,s. The interaction value shown is the same
			// ctx field in both branches.
			if (ctx.BoltTensionForce > 0)
			{
				// No unit and no right-hand label are given; the right side is the constant 1.0.
				generator.NewEquation(@"\frac{N_{sd}}{N_{Rd,s}} + \frac{M_{sd}}{M_{Rd,s}} =",
					ToStr(ctx.InteractionTensionShearSteel, ConverterType.Coefficient), null, checkValue, null, ToStr(1.0, true));

				generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

				generator.AddNewExplanation("N_{sd} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr,
					explanationsResourceProvider.GetString("NUttSteel"));


				generator.AddNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignTensRes"));
			}
			else
			{
				generator.NewEquation(@"\frac{N_{c,sd}}{N_{c,Rd,s}} + \frac{M_{sd}}{M_{Rd,s}} =",
					ToStr(ctx.InteractionTensionShearSteel, ConverterType.Coefficient), null, checkValue, null, ToStr(1.0, true));

				generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

				generator.AddNewExplanation("N_{c,sd} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr,
					explanationsResourceProvider.GetString("DesignCompForce"));


				generator.AddNewExplanation("N_{c,Rd,s} =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignCompRes"));
			}
			// The moment terms are common to both branches and are added after the axial ones.
			generator.AddNewExplanation("M_{sd} =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr,
					explanationsResourceProvider.GetString("DesignMoment"));


			generator.AddNewExplanation("M_{Rd,s} =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("DesignBendRes"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
		{
			return string.Empty;
		}

		/// <summary>
		/// Quadratic steel interaction: for N_sd/N_Rd,s = 0.6 and V_sd/V_Rd,s = 0.7 the sum is 0.36
		/// + 0.49 = 0.85, shown with "&lt;=".
		/// </summary>
		public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.InteractionTensionShearSteelBasic <= 1.0
				? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearSteel"),
				CodeReferences.CHN.Anchor_InteractionSteel);

			// For mortar contact with nonzero grout only a note is printed, stating the check is
			// covered by the lever-arm shear equation; this test also looks at grout thickness,
			// while the shear dispatch above checks the contact type alone.
			if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
			{
				generator.NewPlainHtml(explanationsResourceProvider.GetString("SteelInteractionNotRequiredInCaseOfShearLoadWithLeverArm") + " " +
					explanationsResourceProvider.GetString("ItIsCoveredByShearLoadWithLeverArmEquation"), true);

				// GetExplanations is still called after this branch, with no explanations added.
				generator.NewBlankLine();
			}
			else
			{
				generator.NewEquation(@"\left( \frac{N_{sd}}{N_{Rd,s}} \right) ^2 + \left( \frac{V_{sd}}{V_{Rd,s}} \right) ^2 =",
						ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.Coefficient), null, checkValue, null, ToStr(1.0, true));

				generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

				generator.AddNewExplanation("N_{sd} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr,
					explanationsResourceProvider.GetString("NUttSteel"));


				generator.AddNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nrks"));

				generator.AddNewExplanation("V_{sd} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr,
					explanationsResourceProvider.GetString("VUttSteel"));


				// V_Rd,s here is the resistance without lever arm, BoltShearResistanceAnchor.
				generator.AddNewExplanation("V_{Rd,s} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vrks"));
			}

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Concrete interaction with exponent 1.5 on the largest tension and shear ratios: 0.6 and
		/// 0.5 give about 0.465 + 0.354 = 0.818.
		/// </summary>
		public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
		{
			string checkValue = ctx.InteractionTensionShearConcrete <= 1.0 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock generator = new FormulasBlock();
			generator.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearCrt"),
				CodeReferences.CHN.Anchor_InteractionConcrete);

			generator.NewEquation(@"(\frac{N_{sd}}{N_{Rd,i}})^{" + ToStr(1.5, true) + @"} + (\frac{V_{sd}}{V_{Rd,i}})^{" + ToStr(1.5, true) + @"} =",
						ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Coefficient), null, checkValue, null, ToStr(1.0, true));

			generator.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// The two ratio lines carry no value and no unit; they only explain that each ratio is
			// the largest of the concrete checks listed next.
			generator.AddNewExplanation(@"\frac{N_{sd}}{N_{Rd,i}}",
				null, null, explanationsResourceProvider.GetString("MaxTensionUtCrt"));

			generator.AddNewExplanation(@"\frac{V_{sd}}{V_{Rd,i}}",
				null, null, explanationsResourceProvider.GetString("MaxShearUtCrt"));

			// The three concrete unity checks follow, rounded and with the check-value unit, so
			// the reader can see which ones feed the ratios.
			generator.AddNewExplanation(@"\frac{N_{sd}^g}{N_{Rd,c}} =", ToStr(ctx.UnityCheckConeTensionRes, ConverterType.Rounded),
				CheckValueUnitStr, explanationsResourceProvider.GetString("CrtBreakoutFailure"));

			generator.AddNewExplanation(@"\frac{V_{sd}^g}{V_{Rd,c}} =", ToStr(ctx.UnityCheckConcreteShearBreakOutRes, ConverterType.Rounded),
				CheckValueUnitStr, explanationsResourceProvider.GetString("CrtEdgeFailure"));

			generator.AddNewExplanation(@"\frac{V_{sd}^g}{V_{Rd,cp}} =", ToStr(ctx.UnityCheckPryOutfailureResistanceRes, ConverterType.Rounded),
				CheckValueUnitStr, explanationsResourceProvider.GetString("CrtPryoutFailure"));

			generator.GetExplanations();
			generator.NewBlankLine();

			return generator.GetFormulasBlock();
		}

		/// <summary>
		/// Entry point for the report section. A null result or one that is not BoltCheckResData
		/// throws ArgumentException, since the cast then yields null.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			BoltCheckResData ctx = results as BoltCheckResData;
			if (ctx is null)
			{
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));
			}

			TexGenerator generator = new TexGenerator();
			// add formulas
			FormulaHelper.GenerateAndAppendFormulas(ctx, generator, this);

			// The supplementary reinforcement text is added after all formulas;
			// CodeReferenceManager is passed through unchanged.
			generator.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(ctx, this, CodeReferenceManager, explanationsResourceProvider));

			// Both message lists go through InsertFailingInfoBeforeFormulas, not-checked first and
			// failing second; swapping these two calls may change which list ends up on top.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetNotCheckedMessages(ctx), generator);

			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), generator);

			return generator.GetHtmlContent();
		}

		/// <summary>
		/// Collects failure messages by handing the same list to four CommonFormulas helpers in
		/// turn; an empty list is returned when none of them adds anything.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			var list = new List<string>();
			CommonFormulas.AddMessageThatConeCheckInTensionFailed(list, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatEdgeCheckInShearFailed(list, ctx, explanationsResourceProvider);
			CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(list, ctx, explanationsResourceProvider);
			// The third argument is passed as null in this code path.
			CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(list, ctx, null, explanationsResourceProvider);
			return list;
		}

		/// <summary>
		/// Returns an empty list when the tension force is zero; any nonzero force, including a
		/// negative (compressive) value, adds one HTML entry.
		/// </summary>
		private List<string> GetNotCheckedMessages(BoltCheckResData ctx)
		{
			var list = new List<string>();

			if (!ctx.BoltTensionForce.IsZero())
			{
				var uList = new StringBuilder();
				// Intro sentence joined from four resource texts and ending with a colon, so the
				// list below reads as its continuation.
				uList.Append($"{explanationsResourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided")} {explanationsResourceProvider.GetString("RelevantTechnicalProductSpecification")} {explanationsResourceProvider.GetString("Or")} {explanationsResourceProvider.GetString("ItShouldBeAvoidedByProperDetailing")}:");
				var pullOutFailureFastener = $"{explanationsResourceProvider.GetString("PullOutFailureOfFastener")} ({explanationsResourceProvider.GetString("ForPostInstalledMechanicalAnchors")})";
				var combinedPullOutAndConcreteFailure = $"{explanationsResourceProvider.GetString("CombinedPullOutAndConcreteFailure")} ({explanationsResourceProvider.GetString("ForPostInstalledBondedAnchors")})";
				var concreteSplittingFailure = $"{explanationsResourceProvider.GetString("ConcreteSplittingFailure")}";
				var concreteBlowOutFailure = $"{explanationsResourceProvider.GetString("ConcreteBlowOutFailure")}";
				// The four failure modes go into one unordered list appended after the intro, and
				// the whole string becomes a single list entry.
				uList.Append(FormulasBlock.UlWrapper(FormulasBlock.LiWrapper(pullOutFailureFastener) + FormulasBlock.LiWrapper(combinedPullOutAndConcreteFailure) + FormulasBlock.LiWrapper(concreteSplittingFailure) + FormulasBlock.LiWrapper(concreteBlowOutFailure)));
				list.Add(uList.ToString());
			}

			return list;
		}

		#endregion
	}
}
