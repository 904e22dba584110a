using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrideZa.Connections.PresentationLogic.Formulas;
using ConModeler.ConnectionPlugIn;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Reporting;
using ToolsBinding;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.Connections.PresentationLogic.CheckTables.Helpers;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Data;
using CI;

namespace PrideZa.Connections.Report.Formulas.EN
{
	/// <summary>
	/// Builds the HTML report fragments for the European anchor checks. Each public override
	/// returns one self-contained formula block, or an empty string when that check has nothing to
	/// show. The report is assembled by GetFormulas.
	/// </summary>
	public class AnchorFormulasEN : AnchorageFormulasGenerator
	{
		/// <summary>
		/// Assigned only in the constructor. Every piece of visible wording in the class comes from
		/// its GetString keys, apart from the LaTeX formula text and the numbers, so the report
		/// language follows whatever provider is injected.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// The resource provider supplies every localized label and explanation text. It is used by
		/// all methods, so it must not be null.
		/// </summary>
		public AnchorFormulasEN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			// The provider is stored as given, with no null check. A null provider is accepted
			// here and only fails with a NullReferenceException at the first GetString call inside
			// a section method.
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Shows the steel tension resistance against the tension force. The formula layout depends
		/// on the anchor type. An anchor type matching none of the branches still gets the header
		/// and a blank line, but no equation.
		/// </summary>
		public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
		{
			// This relation compares resistance with the load, so a unity check of 1.0 or less
			// prints resistance ">=" load. For example, 0.85 prints ">=" and 1.02 prints "<".
			string relation = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// Each section starts from a new block, so explanations queued by one section can
			// never leak into another.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The code reference is chosen per anchor type, so the header cites a different clause
			// for straight, washer-plate, headed-stud and reinforcement anchors while keeping the
			// same title.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanTensionResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The header must be written before any equation, because the block emits its parts in
			// call order.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensileRes"), steelDesignProMemberDescription);

			// The type tests run top to bottom and the first match wins. Straight is tested before
			// general, and general before washer plate or hook, so a type satisfying several
			// predicates gets the earliest branch.
			if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType))
			{
				// The helper writes into this same block, and its queued explanations are flushed
				// by the single GetExplanations call at the end of this method.
				AddSteelTensionResistanceForStraightAnchor(ctx, relation, formulasBlock);
			}
			else if (AnchorCalculatorHelper.IsGeneralAnchor(ctx.AnchorType))
			{

				// A general anchor shows only its resistance value when the user has entered
				// custom properties that are valid for tension. Otherwise it is reported with the
				// straight-anchor formula.
				if (ctx.GeneralAnchorCheckResData.AreCustomPropertiesSpecified && ctx.GeneralAnchorCheckResData.IsValidTension)
				{
					// Only the design resistance and the load are printed. No "Where" line or
					// explanation is queued on this path, so the final GetExplanations has nothing
					// to add.
					formulasBlock.NewEquation("N_{Rd,s} =",
						ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
						relation,
						"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
				}
				else
				{
					// The fallback renders exactly the straight-anchor breakdown, including c,
					// A_s, f_uk and the nested gamma_Ms block.
					AddSteelTensionResistanceForStraightAnchor(ctx, relation, formulasBlock);
				}
			}
			else if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType))
			{
				// Washer plate and hook anchors use the bolt-style formula with c, k2 and
				// gamma_M2, not the N_Rk,s / gamma_Ms form.
				formulasBlock.NewEquation("F_{t,Rd} = \\frac{c \\cdot k_{2} \\cdot f_{ub} \\cdot A_{s}}{\\gamma_{M2}} =",
					ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
				// The "Where" label is emitted as plain text before the rows are queued, so it
				// appears directly above the explanation list once that list is flushed.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

				// The last argument hides the c line whenever the thread reduction factor is
				// exactly 1.0. This keeps it consistent with the N_Rk,s formula, which also drops
				// c in that case.
				formulasBlock.AddNewExplanation("c =", ToStr(ctx.ThreadReductionFactor, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_ThreadReductionFactor"), false, ctx.ThreadReductionFactor != 1.0);
				// This k_2 value is always read from CoeffK2CountersunkAnchors, for washer plates
				// and hooks alike. The stand-off section reads a separate k_2 field.
				formulasBlock.AddNewExplanation("k_2 =", ToStr(ctx.CoeffK2CountersunkAnchors, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_CoeffK2CountersunkAnchors"));
				formulasBlock.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"));
				// This uses the tensile (threaded) area. The headed-stud branch below uses the
				// gross area for its A instead.
				formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
				// gamma_M2 is listed last, matching its position as the denominator in the
				// equation above.
				formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));

			}
			else if (AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType))
			{

				// The relation string is shared with the other branches and always reflects
				// UnityCheckTension, whatever formula is printed.
				formulasBlock.NewEquation("N_{Rd,s} = \\frac{N_{Rk,s}}{\\gamma_{Ms}} =",
					ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);

				// The characteristic resistance is shown without a comparison, because only the
				// design value on the line above is checked against the load.
				formulasBlock.NewEquation("N_{Rk,s} = A \\cdot f_{uk} =",
					ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr, false);

				// The "Where" line comes after both equations, so the variable list explains the
				// design and the characteristic lines together.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

				// Headed studs use ConnectorGrossArea, not the tensile area, and no thread factor
				// c appears in their N_Rk,s.
				formulasBlock.AddNewExplanation("A =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("GrossArea"));
				// The same ConnectorFu value appears here and under f_ub in the washer-plate
				// branch. Only the label key differs.
				formulasBlock.AddNewExplanation("f_{uk} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("TensileStressOfStudMaterial"));
				// gamma_Ms gets a nested explanation showing how it is derived from f_uk and f_yk.
				formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsTension_EN, ConverterType.Coefficient), null, GetGammaMsBlock(ctx), fullExplanation: true);

			}
			else if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
			{
				// The reinforcement resistance uses f_ud = f_u / gamma_M2, which
				// GetReinforcementDesignUltimateStrength computes. The explanation block below
				// shows the k·f_yk form of the formula.
				formulasBlock.NewEquation("F_{t,Rd} = A_s \\cdot f_{ud} =",
					ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

				// A_s here is the tensile area. The shear section for reinforcement anchors lists
				// the same field under the same label.
				formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
				// The displayed f_ud is computed at report time by
				// GetReinforcementDesignUltimateStrength rather than read from a stored result
				// field. The nested block from GetGammaReinforcementFudBlock supplies the text
				// underneath it.
				formulasBlock.AddNewExplanation("f_{ud} =", ToStr(GetReinforcementDesignUltimateStrength(ctx), ConverterType.Stress), StressUnitStr,
					GetGammaReinforcementFudBlock(ctx), fullExplanation: true);
			}

			// Explanations are flushed only after all AddNewExplanation calls, so the "where" list
			// appears under the equations in the order the explanations were added.
			formulasBlock.GetExplanations();

			// One blank line closes every section, so consecutive sections returned to the caller
			// are visually separated.
			formulasBlock.NewBlankLine();
			// Returns the accumulated HTML. For an anchor type that matches no branch, this is
			// just the header and the blank line.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// This helper is shared by straight anchors and by general anchors that lack valid custom
		/// tension properties. Both must render the same N_Rk,s breakdown.
		/// </summary>
		private void AddSteelTensionResistanceForStraightAnchor(BoltCheckResData ctx, string relation, FormulasBlock formulasBlock)
		{
			// The relation passed in comes from UnityCheckTension in the caller, so this helper
			// never recomputes the comparison.
			formulasBlock.NewEquation("N_{Rd,s} = \\frac{N_{Rk,s}}{\\gamma_{Ms}} =",
				ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
				relation,
				"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// The symbol c is written into the formula only when the factor differs from 1.0. This
			// matches the visibility flag on the c explanation below, so the formula and the
			// "where" list stay in step.
			string relationForC = ctx.ThreadReductionFactor != 1.0 ? "c" : string.Empty;
			// With c = 0.85 the text becomes "N_{Rk,s} =c\cdot A_s \cdot f_{uk} =". With c = 1.0
			// only the c is removed and the rest of the string is unchanged.
			formulasBlock.NewEquation("N_{Rk,s} =" + relationForC + "\\cdot A_s \\cdot f_{uk} =",
				ToStr(ctx.Nrks, ConverterType.Force), ForceUnitStr, false);

			// The "Where" line is placed after the two equations and before the queued rows, the
			// same order as in the other branches.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// The visibility flag uses the same ThreadReductionFactor != 1.0 test as relationForC
			// above. Changing one without the other would list c without showing it in the
			// formula, or the reverse.
			formulasBlock.AddNewExplanation("c =", ToStr(ctx.ThreadReductionFactor, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_ThreadReductionFactor"), false, ctx.ThreadReductionFactor != 1.0);
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
			formulasBlock.AddNewExplanation("f_{uk} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"));
			// The gamma_Ms row nests GetGammaMsBlock, which lists only f_yk because f_uk is
			// already a row in this list.
			formulasBlock.AddNewExplanation("\\gamma_{Ms} =", ToStr(ctx.GammaMsTension_EN, ConverterType.Coefficient), null, GetGammaMsBlock(ctx), fullExplanation: true);
		}

		/// <summary>
		/// The result is in the same stress unit as ConnectorFu. For example, ConnectorFu = 500e6
		/// with gamma_M2 = 1.25 gives 400e6. A gamma_M2 of zero gives infinity.
		/// </summary>
		private static double GetReinforcementDesignUltimateStrength(BoltCheckResData ctx)
		{
			// Static and reading only two fields, so the tension and shear sections for a
			// reinforcement anchor always show the same f_ud for one result.
			return ctx.ConnectorFu  / ctx.Gamma_M2_EN;
		}

		/// <summary>
		/// Returns the HTML explanation for f_ud as a nested list: the f_ud formula, then k, f_yk
		/// and gamma_M2. The same block is reused by the reinforcement tension and shear sections.
		/// </summary>
		private string GetGammaReinforcementFudBlock(BoltCheckResData ctx)
		{
			// formulaUl collects the f_yk and gamma_M2 rows. formulaLi holds the k row, which is
			// placed first when the two are joined.
			string formulaUl;
			// Declared separately only so the k row can be prepended to the other rows when the
			// nested list is assembled.
			string formulaLi;
			// The lower-cased "Where" label is passed with the formula so that the formula line
			// leads into the variable list that follows it.
			string formula = FormulasBlock.GetNewFormula(
				"f_{ud} = \\frac{k \\cdot f_{yk}}{\\gamma_{M2}}",
					explanationsResourceProvider.GetString("Where").ToLower());
			// Uses the same trailing arguments (null, " ", true) as every other nested explanation
			// in the class, so nested rows render alike.
			formulaLi = FormulasBlock.GetNewExplanation("k = ", ToStr(ctx.ReinforcementK, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_ReinK"), null, " ", true);
			// f_yk is read from ConnectorFy, while the value row in the caller is derived from
			// ConnectorFu. Both appear in the same explanation.
			formulaUl = FormulasBlock.GetNewExplanation("f_{yk} = ", ToStr(ctx.ConnectorFy, ConverterType.Stress),
					StressUnitStr, explanationsResourceProvider.GetString("MaterialFykExplanation"), null, " ", true);
			// Appended with +=, so the nested order is k, then f_yk, then gamma_M2.
			formulaUl += FormulasBlock.GetNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("GammaM2_EN"), null, " ", true);
			// The nesting order is label, then formula, then a list item holding the list of
			// variables. FormulasBlock renders nested bullets from this structure.
			return explanationsResourceProvider.GetString("fuf") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(formulaLi + formulaUl)));
		}

		/// <summary>
		/// Builds the explanation for gamma_Ms, including the lower bound of 1.4 on 1.2·f_uk/f_yk.
		/// For example, f_uk = 500 and f_yk = 300 give 2.0. The f_uk line itself is already listed
		/// by the caller.
		/// </summary>
		private string GetGammaMsBlock(BoltCheckResData ctx)
		{
			// Only one variable row is built, because f_uk is already listed at the outer level by
			// every caller of this block.
			string formulaUl;

			// The numeric constants go through ToStr with forHTML so they take the report's number
			// format. They are not written as literal "1.2" text.
			string formula = FormulasBlock.GetNewFormula(
				"\\gamma_{Ms} = " + ToStr(1.2, true) + "\\cdot \\frac{f_{uk}}{f_{yk}} \\ge" + ToStr(1.4, true),
				explanationsResourceProvider.GetString("Where").ToLower());

			// ConnectorFy is converted to the report's stress unit by ToStr. For example, 300e6 in
			// base units shows as 300 when the report uses MPa.
			formulaUl = FormulasBlock.GetNewExplanation("f_{yk} =", ToStr(ctx.ConnectorFy, ConverterType.Stress),
					StressUnitStr, explanationsResourceProvider.GetString("fyf"), null, " ", true);
			// The nesting is EN_GammaMs label, then a list holding the formula, then a list item
			// containing the f_yk sub-list. This is the same shape used for every nested
			// explanation in the class.
			return explanationsResourceProvider.GetString("EN_GammaMs") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(formulaUl)));
		}

		/// <summary>
		/// Reports concrete cone breakout in tension for the anchor group. When the cone check
		/// itself failed, the section is omitted entirely, and GetFailingInfo reports the failure
		/// instead.
		/// </summary>
		public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
		{
			// An empty string makes this section disappear from the report. The cone failure is
			// then reported only through the failure notes gathered in GetFailingInfo.
			if (ctx.ConcreteConeCheckInTensionFailed)
				return string.Empty;
			// The relation is based on UnityCheckConeTensionRes. For example, 0.95 prints N_Rd,c
			// ">=" N_Ed,g and 1.1 prints "<".
			string relation = ctx.UnityCheckConeTensionRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// This is a new block, independent of the steel tension section, so its explanation
			// list starts empty.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header always cites the general EN 1992 concrete reference, whatever the anchor
			// type.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensionBreakoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992));
			// States which anchor IDs form the group. N_Ed,g is the group tension FtAnc, not the
			// single-anchor force.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true, EquationPart.Text);
			// The load side uses FtAnc, the group tension, so the check compares group resistance
			// with group load.
			formulasBlock.NewEquation("N_{Rd,c} = \\frac{N_{Rk,c}}{\\gamma_{Mc}} =",
					ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);
			// PSIMNCOEF is a placeholder token. It is replaced with the psi_M,N factor, or with
			// nothing, on the next line.
			string PsiMNequation = "N_{Rk,c}= N_{Rk,c}^0 \\cdot \\frac{A_{c,N}}{A_{c,N}^0} \\cdot \\psi_{s,N} \\cdot \\psi_{re,N} \\cdot \\psi_{ec,N} PSIMNCOEF =";
			// psi_M,N appears in the formula only when its value is non-zero. Its explanation
			// further down is governed separately by the base plate contact type, so the two
			// conditions can disagree.
			PsiMNequation = PsiMNequation.Replace("PSIMNCOEF", ctx.PsiMN != 0 ? "\\cdot \\psi_{M,N}" : string.Empty);
			// For example, PsiMN = 1.2 makes the line end in "\psi_{ec,N} \cdot \psi_{M,N} =",
			// while PsiMN = 0 leaves only a space before "=".
			formulasBlock.NewEquation(PsiMNequation,
					ToStr(ctx.Nrkc, ConverterType.Force), ForceUnitStr, false);
			// The "Where" line precedes all the queued rows, including the deeply nested N_Rk,c^0
			// explanation.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The group load is listed first, ahead of the resistance factors, so the reader sees
			// the N_Ed,g used in the comparison above.
			formulasBlock.AddNewExplanation("N_{Ed,g} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"));

			// A short h_ef explanation is reused under A_c,N^0, psi_s,N, psi_re,N and psi_ec,N. It
			// is built once here to avoid rebuilding the same HTML.
			string heffExplanationUl = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Length),
				LengthUnitStr, explanationsResourceProvider.GetString("heff"), null, " ", true);

			// Both locals are assigned in each branch of the if below, which satisfies the
			// compiler's definite-assignment rule without an initial value.
			string heffExplanation;
			// Holds either the h_eff,red row or an empty string, so it can be concatenated into
			// the nested list unconditionally.
			string heffReductionExplanation;
			// When h_ef was reduced, the formula shows the subtraction of h_eff,red and lists that
			// reduction as an extra variable. Otherwise the reduction line is an empty string, so
			// it adds nothing to the list.
			if (ctx.IsHeffReduced)
			{
				// Worked example: h_emb = 300, c_a,max = 150, s_max = 240 gives min(300, max(100,
				// 80)) = 100 in the length unit.
				heffExplanation = FormulasBlock.GetNewExplanation(
					"h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{max}}{3})) - h_{eff,red} =",
					ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr,
					explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower(), " ", true);

				// Shown only on the reduced path. Its value is HeffReduction, and it is listed
				// after h_emb, c_a,max and s_max.
				heffReductionExplanation = FormulasBlock.GetNewExplanation(
					"h_{eff,red} =",
					ToStr(ctx.HeffReduction, ConverterType.Length), LengthUnitStr,
					explanationsResourceProvider.GetString("heffReduction"), null, " ", true);
			}
			else
			{
				// The unreduced text is identical to the reduced one apart from the missing "-
				// h_{eff,red}" term. Both print ctx.Heff as the value.
				heffExplanation = FormulasBlock.GetNewExplanation(
					"h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, \\frac{s_{max}}{3})) =",
					ToStr(ctx.Heff, ConverterType.Length), LengthUnitStr,
					explanationsResourceProvider.GetString("heff"), explanationsResourceProvider.GetString("Where").ToLower(), " ", true);
				// An empty string adds nothing when it is concatenated into the nested list, so no
				// extra bullet appears.
				heffReductionExplanation = string.Empty;
			}

			// h_emb, c_a,max and s_max appear only inside the h_ef derivation, never as top-level
			// rows of this section.
			string hembExplanation = FormulasBlock.GetNewExplanation(
				"h_{emb} = ", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("EmbedmentDepth"), null, " ", true);

			// Uses CaMax. The psi_s,N explanation below uses CaMin, so both edge distances can
			// appear in one section.
			string caMaxExplanation = FormulasBlock.GetNewExplanation(
				"c_{a,max}= ", ToStr(ctx.CaMax, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("caMax"), null, " ", true);

			// s_max comes from S_AncMax. It is shown only as an input to h_ef and not reused
			// elsewhere in this section.
			string sMaxExplanation = FormulasBlock.GetNewExplanation(
				"s_{max}= ", ToStr(ctx.S_AncMax, ConverterType.Length), LengthUnitStr,
				explanationsResourceProvider.GetString("sMax"), null, " ", true);

			// The h_ef derivation is nested inside the N_Rk,c^0 explanation, not listed at the top
			// level.
			string heffFormulaExplanation = heffExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hembExplanation + caMaxExplanation + sMaxExplanation + heffReductionExplanation));

			// For example, k_1 = 7.7, f_c' = 25 MPa and h_ef = 100 mm give 7.7·5·1000 = 38 500 N.
			// The printed value is ctx.Nrkc0, not recomputed here.
			string nrkcoFormula = FormulasBlock.GetNewFormula("N_{Rk,c}^0 = k_1 \\cdot \\sqrt{f_c'} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}", explanationsResourceProvider.GetString("Where").ToLower());

			// k_1 comes from CoeffK1ConeBreakOut and is shown only inside the N_Rk,c^0
			// explanation.
			string coeffK1 = FormulasBlock.GetNewExplanation("k_1 =", ToStr(ctx.CoeffK1ConeBreakOut, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffK1Nrkc"), null, " ", true);
			// The same Fc field is labelled f_c' here and in blow-out, but f_ck in pull-out and
			// shear breakout.
			string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, " ", true);

			// The nesting is the Nrkc label, then the formula, then a list of k_1, f_c' and the
			// whole h_ef derivation with its own sub-list.
			string nrkco0Value = explanationsResourceProvider.GetString("Nrkc") + FormulasBlock.UlWrapper(nrkcoFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				coeffK1 + fcExplanation + heffFormulaExplanation)));

			// fullExplanation: true hands the prebuilt HTML to the row as its explanation instead
			// of a single label string.
			formulasBlock.AddNewExplanation("N_{Rk,c}^0 =", ToStr(ctx.Nrkc0, ConverterType.Force), ForceUnitStr, nrkco0Value, fullExplanation: true);
			// A_c,N is listed without a derivation. Only its value from ctx.Acn is shown.
			formulasBlock.AddNewExplanation("A_{c,N} =", ToStr(ctx.Acn, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acn"));

			// For example, h_ef = 100 mm gives A_c,N^0 = 300² = 90 000 mm².
			string acn0Formula = FormulasBlock.GetNewFormula("A_{c,N}^0 = \\left( 3 \\cdot h_{ef} \\right)^2", explanationsResourceProvider.GetString("Where").ToLower());
			// This uses the short h_ef row, not the derivation, because A_c,N^0 needs only the
			// value of h_ef.
			string acn0Value = explanationsResourceProvider.GetString("Acn0") + FormulasBlock.UlWrapper(acn0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(heffExplanationUl)));
			// The displayed value is ctx.Acn0. The formula text is explanatory and is not
			// evaluated here.
			formulasBlock.AddNewExplanation("A_{c,N}^0 =", ToStr(ctx.Acn0, ConverterType.Area), AreaUnitStr, acn0Value, fullExplanation: true);

			// The edge distance shown as c is CaMin. For example, c = 75 with h_ef = 100 gives 0.7
			// + 0.3·75/150 = 0.85.
			string psiSnFormula = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\frac{c}{" + ToStr(1.5, true) + "\\cdot h_{ef}} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// The label key is Cmin, and the symbol printed is c.
			string cMinExplanation = FormulasBlock.GetNewExplanation("c=", ToStr(ctx.CaMin, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Cmin"), null, " ", true);
			// c and the short h_ef row are listed in that order under the psi_s,N formula.
			string psiSnValue = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(cMinExplanation + heffExplanationUl)));
			// The value comes from ctx.PsiSn. The "≤ 1" cap in the text is not applied here.
			formulasBlock.AddNewExplanation("\\psi_{s,N} =", ToStr(ctx.PsiSn, ConverterType.Coefficient), null, psiSnValue, fullExplanation: true);

			// For example, h_ef = 100 mm gives 0.5 + 0.5 = 1.0. The 200 in the formula assumes
			// h_ef is displayed in millimetres.
			string psiRenFormula = FormulasBlock.GetNewFormula("\\psi_{re,N} =" + ToStr(0.5, true) + " + \\frac{h_{ef}}{200} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// Again only the short h_ef row is listed, since psi_re,N depends on nothing else.
			string psiRenValue = explanationsResourceProvider.GetString("psiRen") + FormulasBlock.UlWrapper(psiRenFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(heffExplanationUl)));
			// The value comes from ctx.PsiRen.
			formulasBlock.AddNewExplanation("\\psi_{re,N} =", ToStr(ctx.PsiRen, ConverterType.Coefficient), null, psiRenValue, fullExplanation: true);

			// The combined factor is shown as the product of the two directional factors, each
			// explained with its own eccentricity.
			string psiEcnFormula = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ecx,N} \\cdot \\psi_{ecy,N}", explanationsResourceProvider.GetString("Where").ToLower());
			// For example, e_x,N = 0.05 and h_ef = 0.1 give 1/(1 + 0.1/0.3) = 0.75.
			string psiEcnX = FormulasBlock.GetNewExplanation("\\psi_{ecx,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{x,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNx, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("psiEcnX"), null, " ", true);
			// EccNx is the eccentricity in x. Its row follows the psi_ecx,N row it belongs to.
			string eNx = FormulasBlock.GetNewExplanation("e_{x,N} =", ToStr(ctx.EccNx, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNx"), null, " ", true);
			// The same pattern as x. Equal eccentricities in both directions give psi_ec,N =
			// 0.75·0.75 ≈ 0.56 in the example above.
			string psiEcnY = FormulasBlock.GetNewExplanation("\\psi_{ecy,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{y,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNy, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("psiEcnY"), null, " ", true);
			// EccNy is listed directly after psi_ecy,N, so the nested list pairs each factor with
			// its eccentricity.
			string eNy = FormulasBlock.GetNewExplanation("e_{y,N} =", ToStr(ctx.EccNy, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eNy"), null, " ", true);
			// The label key ends in _AUS, but the text is reused here for the European report.
			string psiEcnValue = explanationsResourceProvider.GetString("psiEcn_AUS") + FormulasBlock.UlWrapper(psiEcnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				psiEcnX + eNx + psiEcnY + eNy + heffExplanationUl)));
			// The value is read from ctx.PsiEcn and is not computed from PsiEcNx·PsiEcNy here.
			formulasBlock.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.Coefficient), null, psiEcnValue, fullExplanation: true);

			// The psi_M,N explanation is skipped whenever the base plate contact type counts as a
			// gap, because no compression lever arm z applies then.
			if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
			{
				// For example, z = 0.06 and h_ef = 0.1 give 2 − 0.12/0.3 = 1.6. z = 0.15 gives
				// exactly 1.0.
				string psiMnFormula = FormulasBlock.GetNewFormula("\\psi_{M,N} = 2 - \\frac{2 \\cdot z}{3 \\cdot h_{ef}} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
				// The lever arm z comes from ctx.LeverArm, the same field regardless of anchor
				// type.
				string leverArmExplanation = FormulasBlock.GetNewExplanation("z =", ToStr(ctx.LeverArm, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("leverArm"), null, " ", true);
				// z and the short h_ef row are nested under the psi_M,N formula.
				string psiMnValue = explanationsResourceProvider.GetString("psiMN") + FormulasBlock.UlWrapper(psiMnFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
					leverArmExplanation + heffExplanationUl)));
				// This row exists only inside the non-gap branch. When the branch is skipped, no
				// psi_M,N row is queued at all.
				formulasBlock.AddNewExplanation("\\psi_{M,N} =", ToStr(ctx.PsiMN, ConverterType.Coefficient), null, psiMnValue, fullExplanation: true);
			}
			// gamma_Mc is always the last row, whether or not the psi_M,N row was added.
			formulasBlock.AddNewExplanation("\\gamma_{Mc} =", ToStr(ctx.GammaMc_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMc"));

			// All rows queued since the "Where" line are written out here, in the order they were
			// added.
			formulasBlock.GetExplanations();

			// Same closing blank line as every other section.
			formulasBlock.NewBlankLine();
			// The section is returned as HTML. Callers receive either this or the empty string
			// from the early return.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Hook and reinforcement anchors use the anchorage-length method. All other anchor types
		/// use the bearing-area pull-out formula.
		/// </summary>
		public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
		{
			// hooked and reinforcement anchors
			// the reinforcement anchor is also hooked anchor, since the anchorage equations are the same
            if (AnchorCalculatorHelper.IsHookAnchor(ctx.AnchorType) ||
				AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType)) {
				// Returns the helper's result unchanged, so the two pull-out variants share
				// nothing but the dispatch condition.
				return GetConcretePulloutResistanceForHookOrReinforcement(ctx);
			} else {
				// headed, rect, circ, countersunk anchors
				return GetConcretePulloutResistanceForWasherPlate(ctx);
			}

		}

		/// <summary>
		/// Pull-out for hooked and reinforcement anchors scales the steel capacity by the ratio l_b
		/// / l_bd of embedment length to design anchorage length.
		/// </summary>
		private string GetConcretePulloutResistanceForHookOrReinforcement(BoltCheckResData ctx)
		{
			// The same unity check UnityCheckConcretePullOutRes governs both pull-out variants.
			string relation = ctx.UnityCheckConcretePullOutRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// The minimum anchorage length is compared with the design length through their
			// ratio. If AnchorageLengthDesign is zero, the ratio is not a finite value of 1.0 or
			// less, so the "<" relation is printed.
			string relationLength = ((ctx.AnchorageLengthMinimum / ctx.AnchorageLengthDesign) <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block again, separate from the earlier washer-plate variant.
			FormulasBlock formulasBlock = new FormulasBlock();

			// This variant cites a different EN 1992 concrete clause from the washer-plate
			// pull-out.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS5));
			// The warning about design length appears only when the embedment is shorter than
			// l_bd. The check result itself is reported through the relation.
			if (ctx.Hemb < ctx.AnchorageLengthDesign)
			{
				// The warning is emitted before the equations, so it heads the section. The
				// comparison is strict, so Hemb equal to l_bd produces no warning.
				formulasBlock.NewPlainHtml(
					WarningMessageForHookedAnchorDesignLength(ctx),
					true, EquationPart.Text);
			}

			// Only hook and reinforcement anchors reach this method, so the negated test means the
			// yield warning is checked for hook anchors only.
			if (!AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType)) {
				// The limit is in base stress units, as the direct comparison with ConnectorFy
				// shows, so 300e6 is 300 MPa. Reinforcement anchors are exempt from this warning.
				double hookedAnchorMaximumYieldStrength = 300e6;
				// Strictly greater: ConnectorFy of exactly 300e6 produces no warning, while 355e6
				// does.
				if (ctx.ConnectorFy > hookedAnchorMaximumYieldStrength)
				{
					// The limit is passed in base units and formatted by the helper below, so the
					// text follows the report's stress unit.
					formulasBlock.NewPlainHtml(WarningMessageForHookedAnchorMaximumYieldStrength(hookedAnchorMaximumYieldStrength), true, EquationPart.Text);
				}
			}

			// For example, A_a = 314 mm², f_ya = 235 MPa, l_b = 400 mm and l_bd = 500 mm give
			// 314·235·0.8 ≈ 59 kN. The printed value is ctx.ConcretePullOutResistance.
			formulasBlock.NewEquation("N_{Rd,p} = A_{a} \\cdot f_{ya} \\cdot \\frac{l_{b}}{l_{bd}} =",
					ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// The second relation compares l_bd with l_b,min through relationLength, so this line
			// carries its own ">=" or "<" independent of the force check.
			formulasBlock.NewEquation("l_{bd} = \\alpha_{1} \\cdot \\alpha_{2} \\cdot \\alpha_{3} \\cdot \\alpha_{4} \\cdot \\alpha_{5} \\cdot l_{b,rqd} =",
					ToStr(ctx.AnchorageLengthDesign, ConverterType.Length), LengthUnitStr,
					relationLength, " l_{b,min} = ", ToStr(ctx.AnchorageLengthMinimum, ConverterType.Length), LengthUnitStr);
			// "Where" follows both equations, so the list covers N_Rd,p and l_bd together.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// A_a is the gross area under the label key Ase. The steel tension section uses the
			// tensile area instead.
			formulasBlock.AddNewExplanation("A_{a} =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Ase"));
			// f_ya is ConnectorFy, the same value tested against the 300e6 limit above.
			formulasBlock.AddNewExplanation("f_{ya} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"));
			// l_b is shown with the Hemb value and the embedment-depth label.
			formulasBlock.AddNewExplanation("l_{b} =", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("EmbedmentDepth"));
			// l_bd is listed again here, after appearing on the equation line, so its derivation
			// inputs follow it in the list.
			formulasBlock.AddNewExplanation("l_{bd} =", ToStr(ctx.AnchorageLengthDesign, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("AnchorageLengthDesign"));
			// The diameter phi is listed because the alpha_1, alpha_2, eta_2 and l_b,min formulas
			// below all use it.
			formulasBlock.AddNewExplanation("\\phi =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("AnchorDiameter"));

			// Holds the a row first, then c_1 is appended, giving the nested inputs of c_d.
			string coefficientCdEN = FormulasBlock.GetNewExplanation(
				"a =", ToStr(ctx.ClearDistanceBetweenAnchors, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("ClearDistanceBetweenAnchors"), null, " ", true);

			// The second row is appended with +=, so the sub-list order is a, then c_1.
			coefficientCdEN += FormulasBlock.GetNewExplanation(
				"c_{1} =", ToStr(ctx.ClearDistanceToConcreteBlockEdge, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("ClearDistanceToConcreteBlockEdge"), null, " ", true);

			// c_d is the smaller of half the clear spacing and the edge cover. For example, a =
			// 200 and c_1 = 80 give c_d = min(100, 80) = 80.
			string coefficientCdENFormula = FormulasBlock.GetNewFormula("c_{d} = \\min( \\frac{a}{2} ; c_{1} )", explanationsResourceProvider.GetString("Where").ToLower());

			// The nesting is the AdequateCover label, then the c_d formula, then a list item
			// holding the a and c_1 rows.
			string coefficientCdENValue = explanationsResourceProvider.GetString("AdequateCover") + FormulasBlock.UlWrapper(coefficientCdENFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				coefficientCdEN)));

			// The value comes from Coefficient_cd_EN. The min(a/2, c_1) text is only shown, not
			// evaluated here.
			formulasBlock.AddNewExplanation("c_{d} =", ToStr(ctx.Coefficient_cd_EN, ConverterType.Length), LengthUnitStr, coefficientCdENValue, fullExplanation: true);

			// Both α_1 cases are printed and neither is selected. For example, c_d = 80 and φ = 20
			// give 3φ = 60, so the first case applies.
			string formula1 = FormulasBlock.GetNewFormula("c_{d} > 3 \\phi \\rightarrow \\alpha_{1} = " + ToStr(0.7, true), null);
			// The second case prints 1.0 through ToStr, so its decimal format matches the 0.7
			// above.
			string formula2 = FormulasBlock.GetNewFormula("c_{d} \\leq 3 \\phi \\rightarrow \\alpha_{1} = " + ToStr(1.0, true), null);
			// The two case lines are listed without a "where" lead, because α_1 needs no further
			// variables.
			string alpha1 = explanationsResourceProvider.GetString("CoefficientForAnchorageLength_alpha1_EN") + FormulasBlock.UlWrapper(formula1 + formula2);

			// The alpha coefficients come from a positional array: index 0 is alpha_1 and index 4
			// is alpha_5. The array must hold at least five entries.
			formulasBlock.AddNewExplanation("\\alpha_{1} =", ToStr(ctx.CoefficientsAlphaForDesignAnchorageLength_EN[0], ConverterType.Coefficient), null, alpha1, fullExplanation: true);



			// Example: c_d = 5·phi gives 1 − 0.15·2 = 0.70, the lower bound.
			string formula3 = FormulasBlock.GetNewFormula(ToStr(0.7, true) + "\\leq \\alpha_{2} = (" + ToStr(1.0, true) + " - " + ToStr(0.15, true) +
				" \\frac{c_{d} - 3 \\phi}{\\phi}) \\leq" + ToStr(1.0, true), null);
			// Only the bounded formula is listed. No variable sub-list is nested, because c_d and
			// φ are already rows above.
			string alpha2 = explanationsResourceProvider.GetString("CoefficientForAnchorageLength_alpha2_EN") + FormulasBlock.UlWrapper(formula3);

			// Index 1 of the coefficient array is α_2.
			formulasBlock.AddNewExplanation("\\alpha_{2} =", ToStr(ctx.CoefficientsAlphaForDesignAnchorageLength_EN[1], ConverterType.Coefficient), null, alpha2, fullExplanation: true);
			// α_3 has no formula, only its label from the resource provider.
			formulasBlock.AddNewExplanation("\\alpha_{3} =",
				ToStr(ctx.CoefficientsAlphaForDesignAnchorageLength_EN[2], ConverterType.Coefficient), null, explanationsResourceProvider.GetString("CoefficientForAnchorageLength_alpha3_EN"));
			// α_4 is the fourth entry, at index 3.
			formulasBlock.AddNewExplanation("\\alpha_{4} =",
				ToStr(ctx.CoefficientsAlphaForDesignAnchorageLength_EN[3], ConverterType.Coefficient), null, explanationsResourceProvider.GetString("CoefficientForAnchorageLength_alpha4_EN"));
			// α_5 is read at index 4, the highest index this method uses.
			formulasBlock.AddNewExplanation("\\alpha_{5} =", ToStr(ctx.CoefficientsAlphaForDesignAnchorageLength_EN[4], ConverterType.Coefficient), null
				, explanationsResourceProvider.GetString("CoefficientForAnchorageLength_alpha5_EN"));


			// For example, α_ct = 1, f_ctk,0,05 = 1.8 MPa and γ_C = 1.5 give f_ctd = 1.2 MPa. The
			// value printed is DesignConcreteTensileStrength.
			string fctdValue = FormulasBlock.GetNewExplanation("f_{ctd} = \\frac{\\alpha_{ct} f_{ctk,0,05}}{\\gamma_{C}} = ", ToStr(ctx.DesignConcreteTensileStrength, ConverterType.Stress),
				StressUnitStr, explanationsResourceProvider.GetString("DesignConcreteTensileStrength"), null, " ", true);

			// alpha_ct is always displayed as 1. It is a literal here and is not read from the
			// results.
			string fctdalpha = FormulasBlock.GetNewExplanation("\\alpha_{ct} =", ToStr(1, ConverterType.Coefficient), null,
				explanationsResourceProvider.GetString("Coefficient_alphaCt_EN"), null, " ", true);

			// f_ctk,0,05 comes from AxialTensileStrength5Quantile and is listed only inside the
			// f_ctd sub-list.
			string fctdftk = FormulasBlock.GetNewExplanation("f_{ctk,0,05} =", ToStr(ctx.AxialTensileStrength5Quantile, ConverterType.Stress),
				StressUnitStr, explanationsResourceProvider.GetString("AxialTensileStrength5Quantile"), null, " ", true);

			// γ_C is read from GammaC_EN but reuses the EN_GammaMc label text.
			string fctdYGammaC = FormulasBlock.GetNewExplanation("\\gamma_{C} =", ToStr(ctx.GammaC_EN, ConverterType.Coefficient),
				null, explanationsResourceProvider.GetString("EN_GammaMc"), null, " ", true);

			// Forms the f_ctd row plus its nested α_ct, f_ctk and γ_C rows, later nested under
			// l_b,rqd.
			string anchorUltimateStrength = fctdValue + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fctdalpha + fctdftk + fctdYGammaC));

			// Initialised empty and replaced in both branches below, so it is always a full f_bd
			// row when used.
			string uncutedOrCutedRibbedWires = string.Empty;
			// Reinforcement uses the full ribbed-bar bond stress. Other anchors show half of it,
			// and the label says so.
			if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType)) {
				// For example, η_1 = η_2 = 1 and f_ctd = 1.2 MPa give 2.7 MPa. The printed value
				// is UltimateBondStress.
				uncutedOrCutedRibbedWires = FormulasBlock.GetNewExplanation("f_{bd} = " + ToStr(2.25, true) + "\\eta_{1} \\eta_{2} f_{ctd} = ", ToStr(ctx.UltimateBondStress, ConverterType.Stress),
					StressUnitStr, explanationsResourceProvider.GetString("DesignUltimateBondStress"), null, " ", true);
			}
			else {
				// With the same inputs, the halved form shows 1.35 MPa, and the label gains the
				// "assumed half" note in parentheses.
				uncutedOrCutedRibbedWires = FormulasBlock.GetNewExplanation("f_{bd} = \\frac{" + ToStr(2.25, true) + "\\eta_{1} \\eta_{2} f_{ctd}}{2} = ", ToStr(ctx.UltimateBondStress, ConverterType.Stress),
					StressUnitStr, explanationsResourceProvider.GetString("DesignUltimateBondStress") + " (" + explanationsResourceProvider.GetString("AssumedHalfThatOfRibbedReinforcement") + ")", null, " ", true);
			}


			// η_1 is read from Coefficient_eta1_EN. No formula is shown for it.
			string ultimateBondStrCoeff1 = FormulasBlock.GetNewExplanation("\\eta_{1} =", ToStr(ctx.Coefficient_eta1_EN, ConverterType.Coefficient),
				null, explanationsResourceProvider.GetString("Coefficient_eta1_EN"), null, " ", true);

			// The 132 and 100 are passed as lengths in metres, so they display in the report's
			// length unit. For example, phi = 0.032 gives (0.132 − 0.032)/0.100 = 1.0.
			string ultimateBondStrCoeff2 = FormulasBlock.GetNewExplanation("\\eta_{2} = \\min ( " + ToStr(1, true) + " ; \\frac{" +
				ToStr(0.132, ConverterType.Length) + " - \\phi}{" +  ToStr(0.100, ConverterType.Length) + "} ) =", ToStr(ctx.Coefficient_eta2_EN, ConverterType.Coefficient),
				null, explanationsResourceProvider.GetString("Coefficient_eta2_EN"), null, " ", true);

			// The f_bd row is followed by a nested list of η_1 and η_2. That pair is later nested
			// again under l_b,rqd.
			string ultimateBondStress = uncutedOrCutedRibbedWires + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				ultimateBondStrCoeff1 + ultimateBondStrCoeff2));

			// For example, φ = 20 mm, f_ya = 235 MPa and f_bd = 2.35 MPa give 5·100 = 500 mm.
			string anchorageLengthRqdFormula = FormulasBlock.GetNewFormula("l_{b,rqd} = (\\frac{\\phi}{4}) (\\frac{f_{ya}}{f_{bd}})", explanationsResourceProvider.GetString("Where").ToLower());

			// The l_b,rqd explanation nests both f_bd and f_ctd with their own sub-lists, giving
			// three levels of bullets.
			string anchorageLengthRqd = explanationsResourceProvider.GetString("AnchorageLengthRequired") + FormulasBlock.UlWrapper(anchorageLengthRqdFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				ultimateBondStress + anchorUltimateStrength)));

			// The value comes from AnchorageLengthRequired. The same number feeds the l_b,min
			// formula shown next.
			formulasBlock.AddNewExplanation("l_{b,rqd}=", ToStr(ctx.AnchorageLengthRequired, ConverterType.Length), LengthUnitStr, anchorageLengthRqd, fullExplanation: true);

			// Example: l_b,rqd = 600 mm and phi = 20 mm give max(180, 200, 100) = 200 mm.
			string lbminFormula = FormulasBlock.GetNewFormula("l_{b,min} = \\max( " + ToStr(0.3, true) + " l_{b,rqd} ; 10 \\phi ; " + ToStr(0.100, ConverterType.Length) + " )", null);

			// l_b,min is explained by its formula alone. l_b,rqd and φ are already rows above.
			string lbminVal = explanationsResourceProvider.GetString("AnchorageLengthMinimum") + FormulasBlock.UlWrapper(lbminFormula);

			// AnchorageLengthMinimum is also the value cited by the insufficient-length failure
			// note in GetFailingInfo.
			formulasBlock.AddNewExplanation("l_{b,min} =", ToStr(ctx.AnchorageLengthMinimum, ConverterType.Length), LengthUnitStr, lbminVal, fullExplanation: true);

			// Flushes every row queued since the "Where" line, from A_a through l_b,min.
			formulasBlock.GetExplanations();

			// Same closing blank line as the other sections.
			formulasBlock.NewBlankLine();
			// Returns the hook or reinforcement pull-out section.
			return formulasBlock.GetFormulasBlock();
		}


		/// <summary>
		/// Builds the warning text shown when the embedment is below l_bd. The localized format
		/// string takes the design length with its unit as {0}.
		/// </summary>
		private string WarningMessageForHookedAnchorDesignLength(BoltCheckResData ctx)
		{
			// The value and unit are joined with a space before being inserted as {0}, for example
			// "0.5 m" when the length unit is metres.
			string anchorageLengthDesign = ToStr(ctx.AnchorageLengthDesign, ConverterType.Length) + " " + LengthUnitStr;

			// The bold Warning label and ": " precede the formatted message. If the localized
			// string has no {0}, the length is simply not shown.
			return FormulasBlock.ToBold(explanationsResourceProvider.GetString("Warning")) + ": " +
			string.Format(explanationsResourceProvider.GetString("AnchorageLengthShouldBeAtLeastValueToEnsureSteelFailureModeThatFacilitatesPlasticDesign"),
			anchorageLengthDesign);
		}

		/// <summary>
		/// The limit is passed in base units and converted for display, so it is printed in the
		/// report's stress unit.
		/// </summary>
		private string WarningMessageForHookedAnchorMaximumYieldStrength(double connectorYieldStrengthLimit)
		{
            // ToStr converts the base-unit limit to the report's stress unit before the unit label
            // is appended.
            string limitText = ToStr(connectorYieldStrengthLimit, ConverterType.Stress) + " " + StressUnitStr;
            // The steel code reference is appended in parentheses after the formatted message.
            string codeRef = CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS5);
            // Produces "Warning: <message> (<reference>)" with the bold label, the same shape as
            // the design-length warning.
            return FormulasBlock.ToBold(explanationsResourceProvider.GetString("Warning")) + ": " +
            string.Format(explanationsResourceProvider.GetString("AnchorYieldStrengthSouhlBeAtMostValue"), limitText) + " (" + codeRef + ")";
        }

		/// <summary>
		/// Pull-out for headed, rectangular, circular and countersunk anchors is based on bearing
		/// under the head or plate. A_h depends on whether the head or plate is circular or
		/// rectangular.
		/// </summary>
		private string GetConcretePulloutResistanceForWasherPlate(BoltCheckResData ctx)
		{
			// Shares UnityCheckConcretePullOutRes with the hook variant, so both print the same
			// relation for a given result.
			string relation = ctx.UnityCheckConcretePullOutRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// This block is separate from any other section.
			FormulasBlock formulasBlock = new FormulasBlock();

			// Cites a different EN 1992 clause from the hook and reinforcement pull-out.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS4));
			// The load side is BoltTensionForce, the single-anchor force, unlike the group forces
			// in the cone and blow-out sections.
			formulasBlock.NewEquation("N_{Rd,p} = \\frac{N_{Rk,p}}{\\gamma_{Mc}} =",
					ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// The printed value is ctx.Nrkp. The formula is descriptive only.
			formulasBlock.NewEquation("N_{Rk,p} = k_2 \\cdot A_h \\cdot f_{ck} =",
					ToStr(ctx.Nrkp, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes the k_2, A_h, f_ck and γ_Mc rows.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// This k_2 comes from CoeffK2PullOut, distinct from the countersunk k_2 used in the
			// steel tension section.
			formulasBlock.AddNewExplanation("k_2 =", ToStr(ctx.CoeffK2PullOut, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_CoeffK2PullOut"));

			// d_h is displayed together with its upper bound 6·t_h + d.
			string washerSizeForULAndLIExpersion = "\\le 6 \\cdot t_h + d";
			// The shank diameter label is shared by both washer shapes below.
			string shankDiameter = "d=";
			// Stays empty unless one of the two washer shapes matches.
			string ahValue = string.Empty;
			// Circular washers and headed studs share the annular A_h form.
			if (AnchorCalculatorHelper.IsCircularWasherPlateOrHeadedStudAnchor(ctx.AnchorType)) {
				// d_h is printed with its upper bound by GetNewConstrainedExplanation.
				string washerSize = "d_h =";
				// For example, d_h = 40 and d = 20 require t_h ≥ 20/6 ≈ 3.3 in the same length
				// unit.
				string thHeadULExpersion = "t_h \\ge \\frac{d_h - d}{6} =";

				// '<=' is on the Formulablock since it has HTML format which has no LaTeXx equivalent.
				string washerSizeUlLiExpersion = FormulasBlock.GetNewConstrainedExplanation(washerSize,
					ToStr(ctx.AnchorWasherPlateSize, ConverterType.Thickness), ThicknessUnitStr, washerSizeForULAndLIExpersion, explanationsResourceProvider.GetString("WasherSize"), explanationsResourceProvider.GetString("Where").ToLower(), " ");

				// WasherThickness is printed as t_h, with the minimum-thickness expression as its
				// label.
				string thHeadUlLiExpersion = FormulasBlock.GetNewExplanation(thHeadULExpersion, ToStr(ctx.WasherThickness, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ThHead"), null, " ", true);
				// d comes from ConnectorDiameter and is shown in thickness units, like d_h.
				string shankDiameterUlLiExpersion = FormulasBlock.GetNewExplanation(shankDiameter, ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, " ", true);
				// t_h and d are nested under the d_h row, because both enter the d_h bound.
				string ah_ul_li_wrapper = washerSizeUlLiExpersion + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(thHeadUlLiExpersion + shankDiameterUlLiExpersion));

				// For example, d_h = 0.04 and d = 0.02 give π/4·(0.0016 − 0.0004) ≈ 9.42e-4 m².
				string ahFormula = FormulasBlock.GetNewFormula("A_h = \\frac{\\pi}{4} \\cdot \\left( d_h^2 - d^2 \\right)", explanationsResourceProvider.GetString("Where").ToLower());

				// The nesting is the Ah label, then the formula, then the d_h row with its t_h and
				// d sub-list.
				ahValue = explanationsResourceProvider.GetString("Ah") + FormulasBlock.UlWrapper(ahFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ah_ul_li_wrapper)));
			}
			else if (AnchorCalculatorHelper.IsRectangularWasherPlateAnchor(ctx.AnchorType)) {
				// a_wp is shown in length units here, while the circular branch shows d_h in
				// thickness units.
				string anchorWasherPlateSize = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("rectWasherSize"),
				 null, " ", true);
				// The same d row as in the circular branch, rebuilt locally.
				string shankDiameterUlLiExpersion = FormulasBlock.GetNewExplanation(shankDiameter, ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, " ", true);

				// For example, a_wp = 0.05 and d = 0.02 give 0.0025 − 0.000314 ≈ 0.00219 m².
				string ahFormula = FormulasBlock.GetNewFormula("A_h = a_{wp}^2 - \\frac{\\pi}{4} \\cdot d^2", explanationsResourceProvider.GetString("Where").ToLower());
				// Rectangular washers get a flat sub-list of a_wp and d, with no bound on the
				// plate size.
				ahValue = explanationsResourceProvider.GetString("Ah") + FormulasBlock.UlWrapper(ahFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(anchorWasherPlateSize + shankDiameterUlLiExpersion)));
			}
			// For an anchor type matching neither washer shape, ahValue stays empty, so A_h is
			// printed without an explanation.
			formulasBlock.AddNewExplanation("A_h=", ToStr(ctx.Ah, ConverterType.Area), AreaUnitStr, ahValue, fullExplanation: true);
         
			// f_ck reads the same Fc field that the cone section labels f_c'.
			formulasBlock.AddNewExplanation("f_{ck} =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"));
			// γ_Mc comes from GammaMc_EN here, the same field as the cone section.
			formulasBlock.AddNewExplanation("\\gamma_{Mc} =", ToStr(ctx.GammaMc_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMc"));

			// Flushes k_2, A_h, f_ck and γ_Mc in that order.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the washer-plate pull-out section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Reports concrete blow-out. It applies only to anchors in ListOfBlowOutAnchorIDs. Every
		/// other anchor gets a short "not performed" note, and a null list is treated the same way.
		/// </summary>
		public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
		{
			// The block is created before the eligibility test, because even the "not performed"
			// note is wrapped in a header.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header is written on both paths, so the section title is always present.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("BlowoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS));

			// The test is short-circuited: a null list skips Contains, and an anchor whose Id is
			// absent is treated the same way.
			if (ctx.ListOfBlowOutAnchorIDs == null || !ctx.ListOfBlowOutAnchorIDs.Contains(ctx.Id))
			{
				// The note is plain HTML. No equation or explanation is queued on this path.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("BlowOutCheckNotPerformedInfo"), true, EquationPart.Text);

				// Called for symmetry with the full path, although nothing has been queued yet.
				formulasBlock.GetExplanations();

				// Two blank lines follow the short note, so it is spaced like a full section.
				formulasBlock.NewBlankLine(2);
				// The early return yields the header, the note and two blank lines.
				return formulasBlock.GetFormulasBlock();
			}

			// Blow-out uses the unity check held in the edge-failure field, and its resistance
			// comes from ConcreteEdgeFailureResistance.
			string relation = ctx.UnityCheckConcreteEdgefailureRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// The group note lists the anchor IDs in ListOfBlowOutAnchorIDs. This list is known to
			// be non-null on this path.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("BlowOutGroupCheck"), ctx.ListOfBlowOutAnchorIDs), true, EquationPart.Text);
			// The load side is FtBlowOut, the group tension for blow-out, and the resistance is
			// ConcreteEdgeFailureResistance.
			formulasBlock.NewEquation("N_{Rd,cb} = \\frac{N_{Rk,cb}}{\\gamma_{Mc}} =",
					ToStr(ctx.ConcreteEdgeFailureResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"N_{Ed,g} =", ToStr(ctx.FtBlowOut, ConverterType.Force), ForceUnitStr);
			// The value is ctx.Nrkcb. The two string pieces are concatenated into one formula
			// line.
			formulasBlock.NewEquation("N_{Rk,cb} = N_{Rk,cb}^0 \\cdot \\frac{A_{c,Nb}}{A_{c,Nb}^0}" +
																	 "\\cdot \\psi_{s,Nb} \\cdot \\psi_{g,Nb} \\cdot \\psi_{ec,Nb} =",
					ToStr(ctx.Nrkcb, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes the N_Ed,g row and the nested blow-out factors.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// This reuses the FtAnc label text while showing the FtBlowOut value.
			formulasBlock.AddNewExplanation("N_{Ed,g} =", ToStr(ctx.FtBlowOut, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("FtAnc"));

			// The same bound text as in the washer-plate pull-out, rebuilt locally because the two
			// methods share no state.
			string washerSizeForULAndLIExpersion = "\\le 6 \\cdot t_h + d";
			// The d label is reused for the shank-diameter row below.
			string shankDiameter = "d=";
			// d_h is the symbol for the circular washer or head diameter.
			string washerSize = "d_h =";
			// The t_h label carries its own minimum formula, for example (40 − 20)/6 ≈ 3.3.
			string thHeadULExpersion = "t_h \\ge \\frac{d_h - d}{6} =";

			// '<=' is on the Formulablock since it has HTML format which has no LaTeXx equivalent.
			string washerSizeUlLiExpersion = FormulasBlock.GetNewConstrainedExplanation(washerSize,
				ToStr(ctx.AnchorWasherPlateSize, ConverterType.Thickness), ThicknessUnitStr, washerSizeForULAndLIExpersion, explanationsResourceProvider.GetString("WasherSize"),
				explanationsResourceProvider.GetString("Where").ToLower(), " ");

			// t_h is nested under d_h in the circular explanation.
			string thHeadUlLiExpersion = FormulasBlock.GetNewExplanation(thHeadULExpersion, ToStr(ctx.WasherThickness, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ThHead"), null, " ", true);
			// The d row is also reused by the rectangular branch below.
			string shankDiameterUlLiExpersion = FormulasBlock.GetNewExplanation(shankDiameter, ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, " ", true);
			// Built unconditionally, but it is only consumed in the circular branch.
			string ah_ul_li_wrapper = washerSizeUlLiExpersion + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(thHeadUlLiExpersion + shankDiameterUlLiExpersion));

			// Stays empty for anchor types matching neither washer shape, leaving an A_h row with
			// an empty formula label.
			string ahFormula = string.Empty;
			// Stays empty in the same case, so the A_h row then has no explanation text.
			string ahValue = string.Empty;
			// The same shape test order as the pull-out method: circular first, then rectangular.
			if (AnchorCalculatorHelper.IsCircularWasherPlateOrHeadedStudAnchor(ctx.AnchorType))
			{
				// The trailing "=" lets this text act as the row label, with ctx.Ah printed after
				// it.
				ahFormula = "A_h = \\frac{\\pi}{4} \\cdot \\left( d_h^2 - d^2 \\right) =";
				// Unlike in the pull-out method, the A_h text here ends with "=" and has no
				// separate formula line. It is passed as the formula label of ahExplanation, which
				// then shows the value.
				ahValue = explanationsResourceProvider.GetString("Ah") + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ah_ul_li_wrapper));
			}
			else if (AnchorCalculatorHelper.IsRectangularWasherPlateAnchor(ctx.AnchorType))
			{
				// The rectangular A_h label also ends with "=" for the same reason.
				ahFormula = "A_h = a_{wp}^2 - \\frac{\\pi}{4} \\cdot d^2 =";
				// a_wp is in length units here, as in the pull-out method.
				string anchorWasherPlateSize = FormulasBlock.GetNewExplanation("a_{wp} =", ToStr(ctx.AnchorWasherPlateSize, ConverterType.Length), LengthUnitStr,
				 explanationsResourceProvider.GetString("rectWasherSize"), null, " ", true);

				// The nesting is the Ah label plus a list item holding a_wp and d. There is no
				// UlWrapper around a formula here, because the formula is the row label.
				ahValue = explanationsResourceProvider.GetString("Ah") + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(anchorWasherPlateSize + shankDiameterUlLiExpersion));
			}

			// N_Rk,c^0 is explained by k_5, c_1, A_h and f_c'.
			string nrkcbo0Formula = FormulasBlock.GetNewFormula("N_{Rk,cb}^0 = k_5 \\cdot c_1 \\cdot \\sqrt{A_h} \\cdot \\sqrt{f_c'}", explanationsResourceProvider.GetString("Where").ToLower());
			// k_5 is read from CoeffK5.
			string coeffK5 = FormulasBlock.GetNewExplanation("k_5=", ToStr(ctx.CoeffK5, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffK5Nrkcb"), null, " ", true);
			// c_1 comes from C1blowOut. This one row is reused under N_Rk,cb^0, A_c,Nb^0, ψ_s,Nb,
			// ψ_g,Nb and ψ_ec,Nb.
			string c1Explanation = FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1blowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1"), null, " ", true);
			// The A_h row carries its own nested explanation, so the N_Rk,cb^0 list is three
			// levels deep.
			string ahExplanation = FormulasBlock.GetNewExplanation(ahFormula, ToStr(ctx.Ah, ConverterType.Area), AreaUnitStr, ahValue, null, " ", true);
			// f_c' reads Fc, as in the cone section.
			string fcExplanation = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, " ", true);
			// The nesting is the Nrkcb0 label, then the formula, then the list of k_5, c_1, A_h
			// and f_c'.
			string nrkco0Value = explanationsResourceProvider.GetString("Nrkcb0") + FormulasBlock.UlWrapper(nrkcbo0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				coeffK5 + c1Explanation + ahExplanation + fcExplanation)));
			// The value comes from ctx.Nrkcb0.
			formulasBlock.AddNewExplanation("N_{Rk,cb}^0 =", ToStr(ctx.Nrkcb0, ConverterType.Force), ForceUnitStr, nrkco0Value, fullExplanation: true);

			// A_c,Nb is shown without derivation, using the Ancb label key.
			formulasBlock.AddNewExplanation("A_{c,Nb} =", ToStr(ctx.Acnb, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Ancb"));
			// For example, c_1 = 100 gives A_c,Nb^0 = 400² = 160 000.
			string acnb0Formula = FormulasBlock.GetNewFormula("A_{c,Nb}^0 = \\left( 4 \\cdot c_1  \\right)^2", explanationsResourceProvider.GetString("Where").ToLower());
			// Only c_1 is nested under A_c,Nb^0.
			string acnb0Value = explanationsResourceProvider.GetString("Ancb0") + FormulasBlock.UlWrapper(acnb0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(c1Explanation)));
			// The value comes from ctx.Acnb0, for example 160 000 when c_1 = 100.
			formulasBlock.AddNewExplanation("A_{c,Nb}^0 =", ToStr(ctx.Acnb0, ConverterType.Area), AreaUnitStr, acnb0Value, fullExplanation: true);

			// For example, c_2 = 0.05 and c_1 = 0.1 give 0.7 + 0.3·0.25 = 0.775.
			string psiSnbFormula = FormulasBlock.GetNewFormula("\\psi_{s,N} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\frac{c_2}{2 \\cdot c_1} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// c_2 comes from C2blowOut.
			string c2Explanation = FormulasBlock.GetNewExplanation("c_2=", ToStr(ctx.C2blowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2"), null, " ", true);
			// The nested list holds c_1 then c_2.
			string psiSnbValue = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				c1Explanation + c2Explanation)));
			// The symbol printed is ψ_s,Nb, while the nested formula line uses ψ_s,N. The value
			// comes from PsiSnb.
			formulasBlock.AddNewExplanation("\\psi_{s,Nb} =", ToStr(ctx.PsiSnb, ConverterType.Coefficient), null, psiSnbValue, fullExplanation: true);

			// For example, n = 4 and s_2 = 200 with c_1 = 100 give 2 + (−1)·0.5 = 1.5.
			string psiGnbFormula = FormulasBlock.GetNewFormula("\\psi_{g,Nb} = \\sqrt{n} + \\left( 1 - \\sqrt{n} \\right)" +
																								"\\cdot \\frac{s_2}{4 \\cdot c_1} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			// n is converted with ConverterType.None and no unit, since it is a count.
			string nExplanation = FormulasBlock.GetNewExplanation("n=", ToStr(ctx.NblowOut, ConverterType.None), null, explanationsResourceProvider.GetString("nBlowOut"), null, " ", true);
			// s_2 comes from SblowOut but uses the sMax label text.
			string spacingS2Explanation = FormulasBlock.GetNewExplanation("s_2=", ToStr(ctx.SblowOut, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("sMax"), null, " ", true);
			// The nested order is n, s_2, c_1.
			string psiGnbValue = explanationsResourceProvider.GetString("psiGnb") + FormulasBlock.UlWrapper(psiGnbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				nExplanation + spacingS2Explanation + c1Explanation)));
			// The value comes from ctx.PsiGnb.
			formulasBlock.AddNewExplanation("\\psi_{g,Nb} =", ToStr(ctx.PsiGnb, ConverterType.Coefficient), null, psiGnbValue, fullExplanation: true);

			// For example, e_N = 0.04 and c_1 = 0.1 give 1/(1 + 0.08/0.4) ≈ 0.83.
			string psiEcnbFormula = FormulasBlock.GetNewFormula("\\psi_{ec,Nb} = \\frac{1}{1 + \\frac{2 \\cdot e_N}{4 \\cdot c_1}} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// e_N comes from EccNb.
			string eNEcnbExplanation = FormulasBlock.GetNewExplanation("e_N =", ToStr(ctx.EccNb, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eN"), null, " ", true);
			// This reuses the psiEcn_AUS label text, as the cone section does.
			string psiEcnbValue = explanationsResourceProvider.GetString("psiEcn_AUS") + FormulasBlock.UlWrapper(psiEcnbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				eNEcnbExplanation + c1Explanation)));
			// The value comes from ctx.PsiEcnb.
			formulasBlock.AddNewExplanation("\\psi_{ec,Nb} =", ToStr(ctx.PsiEcnb, ConverterType.Coefficient), null, psiEcnbValue, fullExplanation: true);
			// γ_Mc is the last row, read from GammaMc_EN.
			formulasBlock.AddNewExplanation("\\gamma_{Mc} =", ToStr(ctx.GammaMc_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMc"));

			// Flushes all blow-out rows in insertion order.
			formulasBlock.GetExplanations();

			// A single blank line closes the full path, against two on the "not performed" path.
			formulasBlock.NewBlankLine();
			// Returns the full blow-out section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Picks the steel shear formula by anchor type. Types matching none of the branches
		/// produce no section.
		/// </summary>
		public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
		{
			// The type tests follow the same order as the tension method, so each anchor type
			// lands in the matching shear variant.
			if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType))
			{
				// Every contact type except NoGap uses the plain k_7·V_Rk,s^0 form. NoGap uses the
				// lever-arm formula.
				if (ctx.BasePlateContactType != BasePlateContactType.NoGap)
				{
					// Any contact type other than NoGap takes the plain form, including gap and
					// mortar types.
					return GetAnchorSteelShearResistanceFormulaForStraightAnchor(ctx);
				}
				else
				{
					// Only NoGap reaches the lever-arm variant.
					return GetAnchorSteelShearResistanceFormulaForStraightAnchorWithLeverArm(ctx);
				}
			}
			else if (AnchorCalculatorHelper.IsGeneralAnchor(ctx.AnchorType))
			{
				// A general anchor shows its custom shear value only when custom properties are
				// set and are valid for shear. Otherwise it falls back to the straight-anchor
				// formula.
				if (ctx.GeneralAnchorCheckResData.AreCustomPropertiesSpecified && ctx.GeneralAnchorCheckResData.IsValidShear)
				{
					// This path shows only V_Rd,s against V_Ed, without a breakdown.
					return GetAnchorSteelShearResistanceFormulaForGeneralAnchor(ctx);
				}
				else
				{
					// Here the general anchor shares the full straight-anchor breakdown, including
					// k_7 and V_Rk,s^0, whatever its contact type. A straight anchor with NoGap
					// takes the lever-arm variant instead.
					return GetAnchorSteelShearResistanceFormulaForStraightAnchor(ctx);
				}

			}
			else if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType))
			{
				// Washer plates and hooks share the min(F_1vb, F_2vb) variant.
				return GetAnchorSteelShearResistanceFormulaForWasherPlateOrHookAnchor(ctx);
			}
			else if (AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType))
			{
				// Headed studs use the k_6·A·f_uk variant with the optional 0.8 factor.
				return GetAnchorSteelShearResistanceFormulaForHeadedStudAnchor(ctx);
			}
			else if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
			{
				// Reinforcement uses the f_ud/√3 variant.
				return GetAnchorSteelShearResistanceFormulaForReinforcementAnchor(ctx);
			}
			else
			{
				// The empty string removes the section from the report.
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the plain steel shear section for straight anchors, and for general anchors
		/// without valid custom shear data: V_Rd,s = V_Rk,s/γ_Ms with V_Rk,s = k_7·V_Rk,s^0.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForStraightAnchor(BoltCheckResData ctx)
		{
			// UnityCheckShearRes drives the relation in every steel shear variant.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block, independent of the tension section.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The code reference depends on the anchor type, as in the tension method.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanShearResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The ShearRes title is shared by all steel shear variants.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), steelDesignProMemberDescription);
			// The resistance shown is BoltShearResistanceAnchor. The lever-arm variant shows
			// BoltShearResistanceAnchorLeverArm instead.
			formulasBlock.NewEquation("V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}} =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);

			// The value comes from ctx.Vrks.
			formulasBlock.NewEquation("V_{Rk,s} = k_7 \\cdot V_{Rk,s}^0 =",
					ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes k_7, V_Rk,s^0 and γ_Ms.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// k_7 depends on the elongation A: below 0.08 it is 0.8, otherwise 1.0. "&amp;" is the
			// HTML-escaped column separator for the cases environment.
			string valueForKUl = FormulasBlock.GetNewFormula("k_7 = \\begin{cases}" + ToStr(0.8, true) + " , &amp;A \\lt" + ToStr(0.08, true) + "\\\\ 1.0, &amp;A \\ge" + ToStr(0.08, true) + "\\end{cases}", explanationsResourceProvider.GetString("Where").ToLower());
			// The elongation A is shown as a coefficient without a unit. For example, 0.06 falls
			// below 0.08, so the displayed cases give k_7 = 0.8.
			string valueForA = FormulasBlock.GetNewExplanation("A =", ToStr(ctx.BoltElongation, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("BoltElongation"), null, " ", true);

			// The nesting is the EN_CoeffK7 label, then the cases formula, then a list item with
			// the A row.
			string valueForK = explanationsResourceProvider.GetString("EN_CoeffK7") + FormulasBlock.UlWrapper(valueForKUl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(valueForA)));


			// The value comes from ctx.CoeffK7. The cases table is not evaluated here.
			formulasBlock.AddNewExplanation("k_7 =", ToStr(ctx.CoeffK7, ConverterType.Coefficient), null, valueForK, fullExplanation: true);

			// The area is the tensile area when threads lie in the shear plane, and the gross area
			// otherwise. Its label follows the same rule.
			double boltTensileArea = GetBoltTensileArea(ctx);
			// V_Rk,s^0 is explained by k_6, A_s and f_uk.
			string vrk0Formula = FormulasBlock.GetNewFormula("V_{Rk,s}^0 = k_6 \\cdot A_s \\cdot f_{uk}", explanationsResourceProvider.GetString("Where").ToLower());
			// k_6 comes from CoeffK6, which the headed-stud variant also lists.
			string coeff_k6 = FormulasBlock.GetNewExplanation("k_6=", ToStr(ctx.CoeffK6, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_CoeffK6"), null, " ", true);
			// The A_s value and its label both switch on ShearPlaneThread, through
			// GetBoltTensileArea and GetBoltTensileAreaExplanation.
			string AS = FormulasBlock.GetNewExplanation("A_s=", ToStr(boltTensileArea, ConverterType.Area), AreaUnitStr, GetBoltTensileAreaExplanation(ctx), null, " ", true);
			// f_uk is ConnectorFu with the "fu" label key.
			string fuf = FormulasBlock.GetNewExplanation("f_{uk}=", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fu"), null, " ", true);
			// The nesting is the Vrks0 label, then the formula, then a list of k_6, A_s and f_uk.
			string Vrks0 = explanationsResourceProvider.GetString("Vrks0") + FormulasBlock.UlWrapper(vrk0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				coeff_k6 + AS + fuf)));

			// The value comes from ctx.Vrks0.
			formulasBlock.AddNewExplanation("V_{Rk,s}^0 =", ToStr(ctx.Vrks0, ConverterType.Force), ForceUnitStr, Vrks0, fullExplanation: true);
			// The shear γ_Ms comes from GammaMsShear_EN, a separate field from the tension γ_Ms.
			formulasBlock.AddNewExplanation("\\gamma_{Ms}=", ToStr(ctx.GammaMsShear_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMs"));
			// Flushes k_7, V_Rk,s^0 and γ_Ms.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the plain straight-anchor shear section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the lever-arm shear section for straight anchors with NoGap contact. V_Rk,s comes
		/// from the reduced bending resistance over the lever arm l_a.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForStraightAnchorWithLeverArm(BoltCheckResData ctx)
		{
			// The same unity-check field as the plain variant, although the resistance value shown
			// differs.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header cites a fixed EN 1992 clause rather than the type-based steel reference.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS8));
			// The resistance shown is BoltShearResistanceAnchorLeverArm.
			formulasBlock.NewEquation("V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}} =",
					ToStr(ctx.BoltShearResistanceAnchorLeverArm, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);

			// This is the shear with lever arm. Characteristic bending resistance is reduced by
			// the tension utilisation. For example, N_Ed/N_Rd,s = 0.4 leaves 60 % of M_Rk,s^0.
			formulasBlock.NewEquation("V_{Rk,s} = \\frac{\\alpha_M \\cdot M_{Rk,s}}{l_a} =",
					ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes α_M, M_Rk,s, M_Rk,s^0, l_a and γ_Ms.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// α_M is shown by value only, from AlphaM.
			formulasBlock.AddNewExplanation("\\alpha_M =", ToStr(ctx.AlphaM, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_AlphaM"));

			// The reduction uses N_Ed and N_Rd,s, which are nested below with their values.
			string ultimateMoment = FormulasBlock.GetNewFormula("M_{Rk,s} = M_{Rk,s}^0 \\cdot \\left( 1 - \\frac{N_{Ed}}{N_{Rd,s}} \\right)", explanationsResourceProvider.GetString("Where").ToLower());
			// N_Ed is BoltTensionForce as stored, without Math.Abs, unlike the interaction
			// sections.
			string tensileForce = FormulasBlock.GetNewExplanation("N_{Ed} =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileForce"), null, " ", true);
			// N_Rd,s is BoltTensionResistance, the same value printed in the steel tension
			// section.
			string tensileResistance = FormulasBlock.GetNewExplanation("N_{Rd,s} = \\frac{N_{Rk,s}}{\\gamma_{Ms}} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("TensileStrength"), null, " ", true);
			// The nesting is the Mrks label, then the formula, then a list of N_Ed and N_Rd,s.
			string mrks = explanationsResourceProvider.GetString("Mrks") + FormulasBlock.UlWrapper(ultimateMoment + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				tensileForce + tensileResistance)));

			// M_Rk,s is shown in moment units from ctx.Mrks.
			formulasBlock.AddNewExplanation("M_{Rk,s} =", ToStr(ctx.Mrks, ConverterType.Moment), MomentUnitStr, mrks, fullExplanation: true);

			// For example, W_el = 7.85e-7 m³ and f_uk = 500e6 Pa give 1.2·392.5 ≈ 471 N·m.
			string mrk0Formula = FormulasBlock.GetNewFormula("M_{Rk,s}^0 =" + ToStr(1.2, true) + "\\cdot W_{el} \\cdot f_{uk}", explanationsResourceProvider.GetString("Where").ToLower());
			// The section modulus uses the core diameter d_s when the thread is in the shear
			// plane, and the shank diameter d otherwise.
			string wel = FormulasBlock.GetNewExplanation(!ctx.ShearPlaneThread ? "W_{el} = \\frac{\\pi \\cdot d^3}{32} =" : "W_{el} = \\frac{\\pi \\cdot d_s^3}{32} =",
				ToStr(ctx.Wel, ConverterType.Length3), Length3UnitStr, explanationsResourceProvider.GetString("Wel"), null, " ", true);
			// For example, d = 0.02 m gives π·8e-6/32 ≈ 7.85e-7 m³. The d_s branch prints ctx.ds
			// instead of ConnectorDiameter.
			string relatedDiameter = !ctx.ShearPlaneThread ? FormulasBlock.GetNewExplanation("d = ",
				ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("dBolt"), null, " ", true)
				: FormulasBlock.GetNewExplanation("d_s = ",
				ToStr(ctx.ds, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null, " ", true);
			// f_uk is ConnectorFu with the "fuf" label key.
			string fuf = FormulasBlock.GetNewExplanation("f_{uk} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"), null, " ", true);
			// The nesting is W_el, then the diameter row, then f_uk, under the M_Rk,s^0 formula.
			string mrk0Value = explanationsResourceProvider.GetString("Mrks0") + FormulasBlock.UlWrapper(mrk0Formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				wel + relatedDiameter + fuf)));

			// The value comes from ctx.Mrks0.
			formulasBlock.AddNewExplanation("M_{Rk,s}^0 =", ToStr(ctx.Mrks0, ConverterType.Moment), MomentUnitStr, mrk0Value, fullExplanation: true);

			// Example: d = 20, t_g = 30, t_fix = 40 give a_3 = 10 and e_1 = 50, so l_a = 60.
			string laFormula = FormulasBlock.GetNewFormula("l_a = a_3 + e_1", explanationsResourceProvider.GetString("Where").ToLower());
			// a_3 is printed with its 0.5·d formula and the LeverArmA3 value.
			string a3 = FormulasBlock.GetNewExplanation("a_3 =" + ToStr(0.5, true) + "\\cdot d =", ToStr(ctx.LeverArmA3, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("leverArmA3"), null, " ", true);
			// e_1 is printed with its formula and the LeverArmE1 value.
			string e1 = FormulasBlock.GetNewExplanation("e_1 = t_g + \\frac{t_{fix}}{2} =", ToStr(ctx.LeverArmE1, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("leverArmE1"), null, " ", true);
			// t_g is the grout thickness GroutTh, shown in thickness units.
			string tg = FormulasBlock.GetNewExplanation("t_g = ", ToStr(ctx.GroutTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("GroutThickness"), null, " ", true);
			// t_fix is the base plate thickness BasePlateTh.
			string tfix = FormulasBlock.GetNewExplanation("t_{fix} = ", ToStr(ctx.BasePlateTh, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"), null, " ", true);
			// The nesting is l_a, then a list of a_3, e_1, t_g and t_fix.
			string leverArmShear = explanationsResourceProvider.GetString("leverArmShear") + FormulasBlock.UlWrapper(laFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				a3 + e1 + tg + tfix)));

			// The value comes from ctx.LeverArmShear.
			formulasBlock.AddNewExplanation("l_a =", ToStr(ctx.LeverArmShear, ConverterType.Length), LengthUnitStr, leverArmShear, fullExplanation: true);
			// The same shear γ_Ms field as the plain variant.
			formulasBlock.AddNewExplanation("\\gamma_{Ms}=", ToStr(ctx.GammaMsShear_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMs"));
			// Flushes α_M through γ_Ms.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the lever-arm shear section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the short shear section for general anchors with valid custom shear properties.
		/// Only the design resistance and the load are printed.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForGeneralAnchor(BoltCheckResData ctx)
		{
			// The same unity-check field as the other shear variants.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header cites the type-based shear reference, the same call as the
			// straight-anchor variant.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanShearResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The ShearRes title is shared by all steel shear variants.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), steelDesignProMemberDescription);
			// The line holds no formula, only "V_{Rd,s} =" and the stored value.
			formulasBlock.NewEquation("V_{Rd,s} = ",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			// Nothing has been queued, so this call adds no rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns a section with the header and the single comparison.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the washer-plate and hook shear section: the governing minimum, then F_1vb,Rd and
		/// F_2vb,Rd, each with its own variable list.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForWasherPlateOrHookAnchor(BoltCheckResData ctx)
		{
			// The relation applies to the minimum line only. The two component lines are printed
			// without a comparison.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A single block holds both explanation lists, which is why the list is cleared
			// between them.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The type-based shear reference, as in the other steel variants.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanShearResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The ShearRes title is shared by all steel shear variants.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), steelDesignProMemberDescription);


			// The resistance is the smaller of the bolt shear and the anchor-bolt reduced value.
			// Each has its own "where" list.
			formulasBlock.NewEquation("F_{vb,Rd} = \\text{min}{(F_{1vb,Rd};F_{2vb,Rd})} =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);

			// The value comes from BoltShearResistance_EnF1vbRd.
			formulasBlock.NewEquation("F_{1vb,Rd} = \\frac{\\alpha_{v} \\cdot f_{ub} \\cdot A}{\\gamma_{M2}} =",
				 ToStr(ctx.BoltShearResistance_EnF1vbRd, ConverterType.Force), ForceUnitStr, false);
			// The first "Where" belongs to F_1vb,Rd.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// α_v comes from Alpha_v_EN but uses the FactoredShearForce label text.
			formulasBlock.AddNewExplanation("\\alpha_{v} = ", ToStr(ctx.Alpha_v_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("FactoredShearForce"));
			// f_ub is ConnectorFu.
			formulasBlock.AddNewExplanation("f_{ub} = ", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"));
			// The value is ConnectorShearArea, while its label switches between tensile and gross
			// area on ShearPlaneThread.
			formulasBlock.AddNewExplanation("A = ", ToStr(ctx.ConnectorShearArea, ConverterType.Area), AreaUnitStr, GetBoltTensileAreaExplanation(ctx));
			// γ_M2 closes the first list.
			formulasBlock.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));

			// The first explanation list is flushed and cleared here, so the F_2vb list starts
			// empty rather than repeating the F_1vb items.
			formulasBlock.GetExplanations();
			// Without this call, the F_1vb rows would still be queued and would be written again
			// by the final GetExplanations.
			formulasBlock.ClearExplanations();

			// The value comes from AnchorShearResistance_EnF2vbRd.
			formulasBlock.NewEquation("F_{2vb,Rd} = \\frac{\\alpha_{b} \\cdot f_{ub} \\cdot A_{s}}{\\gamma_{M2}} =",
				 ToStr(ctx.AnchorShearResistance_EnF2vbRd, ConverterType.Force), ForceUnitStr, false);
			// The second "Where" belongs to F_2vb,Rd.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The α_b value comes from Alpha_b_Shear_EN, and it reuses the FactoredShearForce
			// label.
			formulasBlock.AddNewExplanation("\\alpha_{b} = 0.44 - 0.0003 f_{yb} =", ToStr(ctx.Alpha_b_Shear_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("FactoredShearForce"));



			// Limits are in base stress units. f_yb is clamped into the range for display: for
			// example, 700e6 shows as 640e6 and 200e6 as 235e6. With 640e6, alpha_b = 0.44 −
			// 0.0003·640 = 0.248.
			double yieldStrengthOfAnchorMinimalLimit = 235e6;
			// The upper limit pairs with the lower limit declared just above. Both are in base
			// stress units.
			double yieldStrengthOfAnchorMaximalLimit = 640e6;
			// Both limits go through ToStr with ConverterType.Stress, so the range is printed in
			// the report's stress unit.
			string formulaFybRange = FormulasBlock.GetNewFormula(ToStr(yieldStrengthOfAnchorMinimalLimit, ConverterType.Stress) + "\\leq f_{yb} \\leq" + ToStr(yieldStrengthOfAnchorMaximalLimit, ConverterType.Stress), null);

			// The label is followed by the range line as a nested list.
			string fybExplanation = explanationsResourceProvider.GetString("YieldStrengthOfAnchorBolt") + FormulasBlock.UlWrapper(formulaFybRange);
            // The clamping means the f_yb row may differ from ConnectorFy. For example, 355e6 lies
            // inside the range and is shown unchanged.
            double fybValid = Math.Max(yieldStrengthOfAnchorMinimalLimit, Math.Min(yieldStrengthOfAnchorMaximalLimit, ctx.ConnectorFy));
            // The clamped value is shown, with the range line as its explanation.
            formulasBlock.AddNewExplanation("f_{yb} =", ToStr(fybValid, ConverterType.Stress), StressUnitStr, fybExplanation, fullExplanation: true);


			// f_ub appears in both lists, because the first list was cleared.
			formulasBlock.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fuf"));
			// For F_2vb, A_s switches between tensile and gross area on ShearPlaneThread.
			double boltTensileArea = GetBoltTensileArea(ctx);
			// The label follows the same ShearPlaneThread test as the value.
			formulasBlock.AddNewExplanation("A_s =", ToStr(boltTensileArea, ConverterType.Area), AreaUnitStr, GetBoltTensileAreaExplanation(ctx));
			// γ_M2 closes the second list.
			formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));

			// Flushes only the F_2vb rows queued since ClearExplanations.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns both component derivations in one section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the headed-stud shear section, V_Rk,s = k_6·A·f_uk, with an extra 0.8 factor
		/// shown only when the calculator applies it.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForHeadedStudAnchor(BoltCheckResData ctx)
		{
			// The same unity-check field as the other shear variants.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The type-based shear reference.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanShearResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The ShearRes title is shared by all steel shear variants.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), steelDesignProMemberDescription);

            // The resistance shown is BoltShearResistanceAnchor.
            formulasBlock.NewEquation("V_{Rd,s} = \\frac{V_{Rk,s}}{\\gamma_{Ms}} =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
            // Empty by default, so without the reduction the formula text ends at f_{uk}.
            string eurocodeFactor = "";
			// The extra 0.8 factor appears only when the calculator decides the reduction applies
			// for this h_ef, diameter and f_u. The displayed formula then matches the computed
			// V_Rk,s.
			if (AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorEN.UseReductionForHeadedStudShearResistance(
					ctx.Heff, ctx.ConnectorDiameter, ctx.ConnectorFu)) {
				// With the reduction, the line reads "k_6 \cdot A \cdot f_{uk} \cdot 0.8 =" in the
				// report's number format.
				eurocodeFactor = " \\cdot " + ToStr(0.8, true);
            }
            // The value comes from ctx.Vrks, whichever formula text is shown.
            formulasBlock.NewEquation("V_{Rk,s} = k_6 \\cdot A \\cdot f_{uk}" + eurocodeFactor + " =",
					ToStr(ctx.Vrks, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes k_6, A, f_uk and γ_Ms. The 0.8 factor gets no row of its own.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// k_6 comes from CoeffK6, the same field as in the straight-anchor variant.
			formulasBlock.AddNewExplanation("k_6=", ToStr(ctx.CoeffK6, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_CoeffK6"));
			// Headed studs use the gross area in shear, as in tension.
			formulasBlock.AddNewExplanation("A =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("GrossArea"));
			// The stud material label key matches the headed-stud tension branch.
			formulasBlock.AddNewExplanation("f_{uk} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("TensileStressOfStudMaterial"));
			// The shear γ_Ms comes from GammaMsShear_EN.
			formulasBlock.AddNewExplanation("\\gamma_{Ms}=", ToStr(ctx.GammaMsShear_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMs"));

			// Flushes the four rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the headed-stud shear section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the reinforcement shear section, F_s,Rd = A_s·f_ud/√3, reusing the f_ud
		/// derivation from the tension section.
		/// </summary>
		private string GetAnchorSteelShearResistanceFormulaForReinforcementAnchor(BoltCheckResData ctx)
		{
			// The same unity-check field as the other shear variants.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The type-based shear reference.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanShearResistanceCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The ShearRes title is shared by all steel shear variants.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearRes"), steelDesignProMemberDescription);

			// For example, A_s = 314 mm² and f_ud = 400 MPa give 125 600/1.732 ≈ 72.5 kN. The
			// printed value is BoltShearResistanceAnchor.
			formulasBlock.NewEquation("F_{s,Rd} = \\frac{A_s \\cdot f_{ud}}{\\sqrt{3}} =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			// "Where" precedes A_s and f_ud only.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The tensile area, the same as in the reinforcement tension branch.
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
			// The f_ud value and its nested block are the same as in tension, because both come
			// from the same two helpers.
			formulasBlock.AddNewExplanation("f_{ud} =", ToStr(GetReinforcementDesignUltimateStrength(ctx), ConverterType.Stress), StressUnitStr,
				GetGammaReinforcementFudBlock(ctx), fullExplanation: true);

			// Flushes A_s and f_ud.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the reinforcement shear section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the concrete edge breakout section in shear for the anchor group, deriving
		/// V_Rk,c^0 from l_f, d_nom, c_1 and f_ck, and listing all ψ factors.
		/// </summary>
		public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
		{
			// The section is skipped when the shear cone check failed, or when no breakout
			// resistance was computed (zero).
			if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance == 0)
				return string.Empty;
			// The relation uses UnityCheckConcreteShearBreakOutRes.
			string relation = ctx.UnityCheckConcreteShearBreakOutRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block, reached only when the early-return test above passes.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The title and reference are specific to this European shear breakout.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutRes_EN"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS9));
			// The group note lists ListOfAvcAnchorIDs, the anchors taking part in this check.
			formulasBlock.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("ShearBreakoutGroupCheck_EN"), ctx.ListOfAvcAnchorIDs), true, EquationPart.Text);

			// The load side is CriticalSegmentShearConeBreakoutForce, the shear on the governing
			// group.
			formulasBlock.NewEquation("V_{Rd,c} = \\frac{V_{Rk,c}}{\\gamma_{Mc}} =",
					ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"V_{Ed,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);
			// The value comes from ctx.Vrkc. The formula is split over two concatenated strings.
			formulasBlock.NewEquation("V_{Rk,c} = V_{Rk,c}^0 \\cdot \\frac{A_{c,V}}{A_{c,V}^0}" + 
																	"\\cdot \\psi_{s,V} \\cdot \\psi_{h,V} \\cdot \\psi_{ec,V} \\cdot \\psi_{\\alpha,V} \\cdot \\psi_{re,V} =",
					ToStr(ctx.Vrkc, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes the V_Ed,g row and the factor list.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The group shear is listed first, with the Vg label.
			formulasBlock.AddNewExplanation("V_{Ed,g} =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vg"));

			// h_ef in this section is the embedment depth Hemb, not the effective depth used for
			// tension.
			string heffExplanation = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Hemb, ConverterType.Length), LengthUnitStr,
					 explanationsResourceProvider.GetString("EmbedmentDepth"), null, " ", true);
			// Assigned in exactly one branch of the diameter test below.
			string lfExplanation;
			// The threshold is in metres (24 mm). Smaller diameters use min(h_ef, 12d), and larger
			// ones use the 8d / 300 mm rule.
			if (ctx.ConnectorDiameter < 0.024)
			{
				// For example, d = 0.02 gives 12d = 0.24. With h_ef = 0.3, l_f = 0.24.
				lfExplanation = FormulasBlock.GetNewExplanation(
					"l_f = \\text{min} \\left( h_{ef}, 12 \\cdot d \\right) =",
					ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf"), explanationsResourceProvider.GetString("Where").ToLower(), " ", true);
			}
			else
			{
				// For example, d = 0.03 gives max(0.24, 0.3) = 0.3. With h_ef = 0.25, l_f = 0.25.
				lfExplanation = FormulasBlock.GetNewExplanation(
					"l_f = \\text{min} \\left( h_{ef}, \\text{max} \\left( 8 \\cdot d, 300 \\text{mm} \\right) \\right)=",
					ToStr(ctx.Lf, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("Lf"), explanationsResourceProvider.GetString("Where").ToLower(), " ", true);
			}
			// d_nom is the connector diameter and is reused inside the l_f sub-list and the
			// V_Rk,c^0 list.
			string dExplanation = FormulasBlock.GetNewExplanation("d_{nom} =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("dAnc"), null, " ", true);

			// The l_f row now carries its own nested h_ef and d_nom rows.
			lfExplanation = lfExplanation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				heffExplanation + dExplanation));

			// V_Rk,c^0 is explained by k_9, d_nom, α, l_f, β, f_ck and c_1.
			string nrkcoFormula = FormulasBlock.GetNewFormula("V_{Rk,c}^0 = k_9 \\cdot d_{nom}^\\alpha \\cdot l_f^\\beta \\cdot \\sqrt{f_{ck}} \\cdot c_1^{" + ToStr(1.5, true) + "}", explanationsResourceProvider.GetString("Where").ToLower());

			// k_9 comes from CoeffK9.
			string coeffK9Explanation = FormulasBlock.GetNewExplanation("k_9 =", ToStr(ctx.CoeffK9, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffK9"), null, " ", true);
			// For example, l_f = 0.16 and c_1 = 0.4 give 0.1·√0.4 ≈ 0.063. The printed value is
			// ctx.CoeffAlpha.
			string coeffAlpha = FormulasBlock.GetNewExplanation("\\alpha =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{l_f}{c_1} \\right) ^{" + ToStr(0.5, true) + "} =",
					ToStr(ctx.CoeffAlpha, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffAlpha"), null, " ", true);
			// For example, d_nom = 0.02 and c_1 = 0.2 give 0.1·0.1^0.2 ≈ 0.063. The printed value
			// is ctx.CoeffBeta.
			string coeffBeta = FormulasBlock.GetNewExplanation("\\beta =" + ToStr(0.1, true) + "\\cdot \\left( \\frac{d_{nom}}{c_1} \\right) ^{" + ToStr(0.2, true) + "} =",
					ToStr(ctx.CoeffBeta, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("coeffBeta"), null, " ", true);
			// f_ck reads the Fc field, as the other concrete sections do.
			string fcExplanation = FormulasBlock.GetNewExplanation("f_{ck} =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, " ", true);

			// Assigned in both branches below, and then reused under V_Rk,c^0, A_c,V^0, ψ_s,V,
			// ψ_h,V and ψ_ec,V.
			string c1Explanation;
			// When c_1 was reduced, it is shown with its upper bound, and h, c_2,max and s are
			// added to the psi_s,V list so the bound can be followed.
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				// The bound lists h, c_2,max and s, each divided by its own factor inside max().
				var c1ExplanationFormula = "\\le \\text{max} \\left( \\frac{h}{" + ToStr(1.5, true) + "}, \\frac{c_{2,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)";

				// The constrained form prints c_1, its value and the "≤ max(...)" bound on one
				// row.
				c1Explanation = FormulasBlock.GetNewConstrainedExplanation("c_1=", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, c1ExplanationFormula, explanationsResourceProvider.GetString("c1ShearBreakOut"), null, " ");
			}
			else
			{
				// The unreduced c_1 row is a plain explanation with the same label key.
				c1Explanation = FormulasBlock.GetNewExplanation("c_1=", ToStr(ctx.C1, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c1ShearBreakOut"), null, " ", true);
			}
			// The nested order is k_9, d_nom, α, l_f (with its sub-list), β, f_ck, c_1.
			string vrk0Value = explanationsResourceProvider.GetString("Vrkc0") + FormulasBlock.UlWrapper(nrkcoFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				 coeffK9Explanation + dExplanation + coeffAlpha + lfExplanation + coeffBeta + fcExplanation + c1Explanation)));
			// The value comes from ctx.Vrkc0.
			formulasBlock.AddNewExplanation("V_{Rk,c}^0 =", ToStr(ctx.Vrkc0, ConverterType.Force), ForceUnitStr, vrk0Value, fullExplanation: true);

			// A_c,V is shown by value only.
			formulasBlock.AddNewExplanation("A_{c,V} =", ToStr(ctx.Acv, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Acv"));
			// For example, c_1 = 0.2 gives 4.5·0.04 = 0.18 m².
			string acvFormula = FormulasBlock.GetNewFormula("A_{c,V}^0 =" + ToStr(4.5, true) + "\\cdot c_1^2", explanationsResourceProvider.GetString("Where").ToLower());
			// Only c_1 is nested under A_c,V^0.
			string acvValue = explanationsResourceProvider.GetString("Acv0") + FormulasBlock.UlWrapper(acvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				c1Explanation)));
			// The value comes from ctx.Acv0.
			formulasBlock.AddNewExplanation("A_{c,V}^0 =", ToStr(ctx.Acv0, ConverterType.Area), AreaUnitStr, acvValue, fullExplanation: true);
			// For example, c_2 = 0.15 and c_1 = 0.2 give 0.7 + 0.3·0.15/0.3 = 0.85.
			string psiSnvFormula = FormulasBlock.GetNewFormula("\\psi_{s,V} =" + ToStr(0.7, true) + "+" + ToStr(0.3, true) + "\\cdot \\frac{c_2}{" + ToStr(1.5, true) + "\\cdot c_1} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// c_2 comes from C2 here, not the blow-out C2blowOut.
			string c2Explanation = FormulasBlock.GetNewExplanation("c_2=", ToStr(ctx.C2, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2"), null, " ", true);

			// The ψ_s,V sub-list starts with c_1 and c_2 in every case.
			string ca1Ca2Content = c1Explanation + c2Explanation;
			// Assigned here only in the reduced branch. It is assigned again unconditionally
			// before ψ_h,V uses it.
			string hcExplanation;
			// The same flag as the c_1 branch above, so the bound inputs appear only when the
			// bound is shown.
			if (ctx.IsCa1ReducedInAvcCalculation)
			{
				// h is the member thickness Hc.
				hcExplanation = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"), null, " ", true);
				// c_2,max comes from CaPerpMax.
				var c2MaxExplanation = FormulasBlock.GetNewExplanation("c_{2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("c2max"), null, " ", true);
				// s comes from SshearBreakout, with the fastener-group spacing label.
				var sshearBreakoutExplanation = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SshearBreakout, ConverterType.Length), LengthUnitStr,
					explanationsResourceProvider.GetString("spacingMaxFastenerGroup"), null, " ", true);
				// Appends h, c_2,max and s after c_1 and c_2, so the sub-list grows from two rows
				// to five.
				ca1Ca2Content += hcExplanation + c2MaxExplanation + sshearBreakoutExplanation;
			}

			// The psiSn label text is shared with the cone section.
			string psiSnvValue = explanationsResourceProvider.GetString("psiSn") + FormulasBlock.UlWrapper(psiSnvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				ca1Ca2Content)));
			// The value comes from ctx.PsiSv.
			formulasBlock.AddNewExplanation("\\psi_{s,V} =", ToStr(ctx.PsiSv, ConverterType.Coefficient), null, psiSnvValue, fullExplanation: true);

			// For example, c_1 = 0.2 and h = 0.2 give √1.5 ≈ 1.22.
			string psiHvFormula = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\left( \\frac{" + ToStr(1.5, true) + "\\cdot c_1}{h} \\right) ^{" + ToStr(0.5, true) + "} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			// h is rebuilt unconditionally, because hcExplanation is only assigned inside the
			// reduced-c_1 branch.
			hcExplanation = FormulasBlock.GetNewExplanation("h=", ToStr(ctx.Hc, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("hc"), null, " ", true);
			// The nested order is h then c_1.
			string psiHvValue = explanationsResourceProvider.GetString("psiHv") + FormulasBlock.UlWrapper(psiHvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				hcExplanation + c1Explanation)));
			// The value comes from ctx.PsiHv.
			formulasBlock.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.Coefficient), null, psiHvValue, fullExplanation: true);

			// For example, e_V = 0.03 and c_1 = 0.2 give 1/(1 + 0.06/0.6) ≈ 0.91.
			string psiEcvFormula = FormulasBlock.GetNewFormula("\\psi_{ec,V} = \\frac{1}{1 + \\frac{2 \\cdot e_V}{3 \\cdot c_1}} \\le 1", explanationsResourceProvider.GetString("Where").ToLower());
			// e_V comes from EccV.
			string eVecvExplanation = FormulasBlock.GetNewExplanation("e_V =", ToStr(ctx.EccV, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("eV"), null, " ", true);
			// e_V then c_1 are nested under the formula.
			string psiEcvValue = explanationsResourceProvider.GetString("psiEcv") + FormulasBlock.UlWrapper(psiEcvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				eVecvExplanation + c1Explanation)));
			// The value comes from ctx.PsiEcv.
			formulasBlock.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.Coefficient), null, psiEcvValue, fullExplanation: true);

			// α_V = 0° gives 1.0, and α_V = 90° gives √(1/0.25) = 2.0.
			string psiAlphaVFormula = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 + (" + ToStr(0.5, true) + " \\cdot \\sin \\alpha_V)^2}} \\ge 1", explanationsResourceProvider.GetString("Where").ToLower());
			// The angle is converted with ConverterType.Angle and shown with AngleUnitStr.
			string alphaV = FormulasBlock.GetNewExplanation("\\alpha_V=", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr, explanationsResourceProvider.GetString("alphaVaus"), null, " ", true);
			// Only α_V is nested under the formula.
			string psiAlphaVValue = explanationsResourceProvider.GetString("psiAlphaV") + FormulasBlock.UlWrapper(psiAlphaVFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
				alphaV )));
			// The value comes from ctx.PsiAlphaV.
			formulasBlock.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.Coefficient), null, psiAlphaVValue, fullExplanation: true);
			// ψ_re,V is shown by value only.
			formulasBlock.AddNewExplanation("\\psi_{re,V} =", ToStr(ctx.PsiRev, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("psiRev"));
			// This row reads GammaC_EN under the γ_Mc symbol. The cone and blow-out sections read
			// GammaMc_EN.
			formulasBlock.AddNewExplanation("\\gamma_{Mc}=", ToStr(ctx.GammaC_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMc"));

			// Flushes every breakout row.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the shear breakout section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Pry-out is a group check of k_8·N_Rk,c. The N_Rk,c value shown is NrkcDefault, not the
		/// cone value from the tension section.
		/// </summary>
		public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
		{
			// The relation uses UnityCheckPryOutfailureResistanceRes.
			string relation = ctx.UnityCheckPryOutfailureResistanceRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header cites the EN 1992 pry-out clause.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PryoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS3));
			// A fixed group-check note with no anchor ID list, unlike the cone and breakout
			// sections.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("PryoutGroupCheck"), true, EquationPart.Text);
			// The load side is ShearBreakOutForce.
			formulasBlock.NewEquation("V_{Rd,cp} = \\frac{V_{Rk,cp}}{\\gamma_{Mc}} =",
					ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force), ForceUnitStr,
					relation,

					"V_{Ed,g} =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);
			// For example, k_8 = 2 and N_Rk,c = 50 kN give 100 kN. The printed value is ctx.Vrkcp.
			formulasBlock.NewEquation("V_{Rk,cp} = k_8 \\cdot N_{Rk,c} =",
					ToStr(ctx.Vrkcp, ConverterType.Force), ForceUnitStr, false);
			// "Where" precedes k_8, N_Rk,c and γ_Mc.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// k_8 comes from CoeffK8.
			formulasBlock.AddNewExplanation("k_8 =", ToStr(ctx.CoeffK8, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_CoeffK8"));
			// The NrkcDefault label key explains which N_Rk,c is meant.
			formulasBlock.AddNewExplanation("N_{Rk,c} =", ToStr(ctx.NrkcDefault, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NrkcDefault"));
			// γ_Mc here reads GammaC_EN.
			formulasBlock.AddNewExplanation("\\gamma_{Mc}=", ToStr(ctx.GammaC_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_GammaMc"));
			// Flushes the three rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the pry-out section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// The European report puts tension–shear interaction in the separate steel and concrete
		/// methods, so this one adds nothing.
		/// </summary>
		public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
		{
			// The empty string drops this section from the report.
			return string.Empty;
		}

		/// <summary>
		/// Builds the stand-off tension section, F_t,Rd = c·k_2·f_ub·A_s/γ_M2, with the c symbol
		/// and row shown only when the factor differs from 1.0.
		/// </summary>
		public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
		{
			// The same UnityCheckTension field as the anchor steel tension section.
			string relation = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// The header cites a steel clause, since stand-off checks are steel checks.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("StandoffTensileRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS76));
			// The symbol c is written into the formula only when the factor differs from 1.0,
			// matching the visibility of the c explanation.
			string threadReductionFactor = ctx.ThreadReductionFactor != 1.0 ? "c" : string.Empty; 
			// With c = 1.0 the numerator starts with "\cdot k_2". Otherwise it reads "c\cdot k_2
			// ...".
			formulasBlock.NewEquation("F_{t,Rd} = \\frac{" + threadReductionFactor + "\\cdot k_2 \\cdot f_{ub} \\cdot A_s}{\\gamma_{M2}} =",
					ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"F_t =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
			// "Where" precedes c, k_2, f_ub, A_s and γ_M2.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The visibility flag uses the same ThreadReductionFactor test as the formula text
			// above.
			formulasBlock.AddNewExplanation("c =", ToStr(ctx.ThreadReductionFactor, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("EN_ThreadReductionFactor"), false, ctx.ThreadReductionFactor != 1.0);
			// Stand-off anchors read their own k_2 from CoeffK2StandOff_EN.
			formulasBlock.AddNewExplanation("k_2 =", ToStr(ctx.CoeffK2StandOff_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("CoeffK2StandOff_EN"));
			// f_ub is ConnectorFu.
			formulasBlock.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fu"));
			// The tensile area.
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("AbTensile"));
			// γ_M2 from Gamma_M2_EN.
			formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));
			// Flushes the rows. The c row is included only when its flag is true.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the stand-off tension section.
			return formulasBlock.GetFormulasBlock();
		}

		public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
		{
			// This section uses UnityCheckCompression, not the tension check.
			string relation = ctx.UnityCheckCompression <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// A steel clause reference.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("StandoffCompressiveRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS73));
			// The load is |BoltTensionForce|, so a compressive force stored as negative prints as
			// a positive F_c.
			formulasBlock.NewEquation("F_{c,Rd} = \\frac{\\chi \\space \\cdot \\space A_s \\space \\cdot \\space f_y}{\\gamma_{M2}} =",
					ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr,
					relation,
					"F_c =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr);

			// "Where" precedes all buckling rows.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);

			// For example, λ̄ = 0.5 and α = 0.49 give Φ ≈ 0.70 and χ ≈ 0.84. The value is read
			// from StandOffChi.
			formulasBlock.AddNewExplanation("\\chi = \\text{min} \\left( \\frac{1}{\\Phi + \\sqrt{\\Phi^2 - \\overline{\\lambda}^2}}, 1 \\right) =", ToStr(ctx.StandOffChi, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("StandOffKappa_EN"));
			// The same example gives 0.5·(1 + 0.49·0.3 + 0.25) ≈ 0.70. The value comes from
			// StandOffPhi.
			formulasBlock.AddNewExplanation("\\Phi =" + ToStr(0.5, true) + "\\cdot \\left[ 1 + \\alpha \\cdot \\left( \\overline{\\lambda} - 0.2 \\right) + \\overline{\\lambda}^2 \\right] =", ToStr(ctx.StandOffPhi, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("StandOffPhi_EN"));
			// The imperfection factor α comes from StandOffAlpha.
			formulasBlock.AddNewExplanation("\\alpha =", ToStr(ctx.StandOffAlpha, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("StandOffAlpha"));
			// The value comes from StandOffLambda.
			formulasBlock.AddNewExplanation("\\overline{\\lambda} = \\sqrt{\\frac{A_s \\cdot f_y}{N_{cr}}} =", ToStr(ctx.StandOffLambda, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("StandOffLambda_EN"));
			// The tensile area, with the "As" label key.
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("As"));
			// For example, E = 210e9, I = 7.85e-9 and L_cr = 0.1 give about 1.63e6 in force units.
			// The value is read from StandOffNcr.
			formulasBlock.AddNewExplanation("\\N_{cr} = \\frac{\\pi^2 \\cdot E \\cdot I}{L_{cr}^2} =", ToStr(ctx.StandOffNcr, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("StandOffNcr_EN"));
			// E is shown in stress units.
			formulasBlock.AddNewExplanation("E =", ToStr(ctx.E, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("E"));
			var iFormula = FormulasBlock.GetNewFormula("I = \\frac{\\pi \\cdot d_s^4}{64}", explanationsResourceProvider.GetString("Where").ToLower());
			// d_s comes from ctx.ds, shown in thickness units.
			var iExpresion = FormulasBlock.GetNewExplanation("d_s =", ToStr(ctx.ds, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null, " ", true);
			var iValue = explanationsResourceProvider.GetString("I") + FormulasBlock.UlWrapper(iFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(iExpresion)));

			formulasBlock.AddNewExplanation("I =", ToStr(ctx.Is, ConverterType.Length4), Length4UnitStr, iValue, fullExplanation: true);

			// The buckling length is twice the stand-off gap l. For example, a gap of 50 gives
			// L_cr = 100.
			var leFormula = FormulasBlock.GetNewFormula("L_{cr} = 2 \\cdot l", explanationsResourceProvider.GetString("Where").ToLower());
			// l comes from StandOffGap, with the effLen label.
			var leExpression = FormulasBlock.GetNewExplanation("l =", ToStr(ctx.StandOffGap, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString("effLen"), null, " ", true);
			// The nesting is the StandOffLcr_EN label, then the formula, then the l row.
			var leValue = explanationsResourceProvider.GetString("StandOffLcr_EN") + FormulasBlock.UlWrapper(leFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(leExpression)));
			// The value comes from ctx.le.
			formulasBlock.AddNewExplanation("L_{cr} =", ToStr(ctx.le, ConverterType.Length), LengthUnitStr, leValue, fullExplanation: true);


			// f_y is ConnectorFy.
			formulasBlock.AddNewExplanation("f_y =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"));
			// γ_M2 closes the list.
			formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));
			// Flushes all buckling rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the stand-off compression section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the stand-off plastic shear section, V_pl,Rd = A_v·f_y/√3/γ_M2.
		/// </summary>
		public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
		{
			// Uses UnityCheckShearRes, the same field as the anchor steel shear sections.
			string relation = ctx.UnityCheckShearRes <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// A steel clause reference.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("StandoffShearRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS75));
			// The resistance is BoltShearResistanceAnchor and the load is BoltShearForce.
			formulasBlock.NewEquation("V_{pl,Rd} = \\frac{A_v \\space \\cdot \\space f_y / \\sqrt{3}}{\\gamma_{M2}} =",
					ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
					relation,
					"F_v =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
			// "Where" precedes A_v, f_y and γ_M2.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// A_v is shown as 0.844·A_s. For example, A_s = 245 gives about 207.
			var avFormula = FormulasBlock.GetNewFormula("A_v =" + ToStr(0.844, false) + "\\cdot A_s", explanationsResourceProvider.GetString("Where").ToLower());
			// A_s is nested under A_v as its only input.
			var avExpression = FormulasBlock.GetNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("As"), null, " ", true);
			// The nesting is the Av_EN label, then the formula, then the A_s row.
			var avValue = explanationsResourceProvider.GetString("Av_EN") + FormulasBlock.UlWrapper(avFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(avExpression)));


			// The value comes from ctx.Av.
			formulasBlock.AddNewExplanation("A_v =", ToStr(ctx.Av, ConverterType.Area), AreaUnitStr, avValue, fullExplanation: true);
			// f_y is ConnectorFy.
			formulasBlock.AddNewExplanation("f_y =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"));
			// γ_M2 closes the list.
			formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));

			// Flushes the three rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the stand-off shear section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Builds the stand-off bending section, M_pl,Rd = W_pl·f_y/γ_M2, with W_pl based on d_s or
		/// d.
		/// </summary>
		public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
		{
			// Uses UnityCheckBending.
			string relation = ctx.UnityCheckBending <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// A steel clause reference.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("StandoffBendingRes"), CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS72));
			// The resistance is MomentResistance and the load is BoltMomentForce.
			formulasBlock.NewEquation("M_{pl,Rd} = \\frac{W_{pl} \\cdot f_y}{\\gamma_{M2}} =",
					ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr,
					relation,
					"M =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr);
			// "Where" precedes W_pl, f_y and γ_M2.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// The plastic modulus uses d_s when the thread lies in the shear plane, and d
			// otherwise. Example: d = 20 gives 8000/6 ≈ 1333.
			string relatedDiameterWZpl = ctx.ShearPlaneThread ? "d_s" : "d";
			// The diameter symbol in the formula follows the same ShearPlaneThread test as the row
			// below.
			var wplFormula = FormulasBlock.GetNewFormula("W_{pl} = \\frac{" + relatedDiameterWZpl + "^3}{6}", explanationsResourceProvider.GetString("Where").ToLower());
			// The d_s row uses ctx.ds, and the d row uses ConnectorDiameter with the ShankDiameter
			// label.
			var wplExpression = ctx.ShearPlaneThread ? FormulasBlock.GetNewExplanation("d_s =", ToStr(ctx.ds, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null, " ", true) :
				FormulasBlock.GetNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("ShankDiameter"), null, " ", true);
			// The nesting is the Wpl label, then the formula, then the diameter row.
			var wplValue = explanationsResourceProvider.GetString("Wpl") + FormulasBlock.UlWrapper(wplFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(wplExpression)));

			// The value comes from ctx.Wpl.
			formulasBlock.AddNewExplanation("W_{pl} =", ToStr(ctx.Wpl, ConverterType.Length3), Length3UnitStr, wplValue, fullExplanation: true);

			// f_y is ConnectorFy.
			formulasBlock.AddNewExplanation("f_y =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("Fy"));
			// γ_M2 closes the list.
			formulasBlock.AddNewExplanation("\\gamma_{M2} =", ToStr(ctx.Gamma_M2_EN, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("GammaM2_EN"));
			// Flushes the three rows.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the stand-off bending section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// The stand-off linear interaction uses tension resistance for positive axial force. Zero
		/// or negative force uses compression resistance, and the force is shown as an absolute
		/// value.
		/// </summary>
		public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
		{
			// Interaction relations print load-side "<=" 1, the reverse orientation of the
			// resistance checks above.
			string relation = ctx.InteractionTensionShearSteel <= 1.0 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();

			// The header has no code reference.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionOfLoading"), null);
			// Both branches print the same InteractionTensionShearSteel value. Only the ratio
			// labels and the resistance listed change.
			if (ctx.BoltTensionForce > 0.0)
			{
				// For example, tension and bending ratios of 0.5 and 0.3 give 0.8, printed with
				// "<=" 1.
				formulasBlock.NewEquation("\\frac{N_{Ed}}{F_{t,Rd}} + \\frac{M_{Ed}}{M_{pl,Rd}} =",
					ToStr(ctx.InteractionTensionShearSteel, ConverterType.Coefficient), null, relation, null, ToStr(1.0, true), null);
				// "Where" precedes the four rows of this branch.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
				// N_Ed is shown as an absolute value, although this branch only runs for positive
				// force.
				formulasBlock.AddNewExplanation("N_{Ed} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"));
				// The design tension resistance is BoltTensionResistance.
				formulasBlock.AddNewExplanation("F_{t,Rd} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignTensRes"));
				// M_Ed is BoltMomentForce.
				formulasBlock.AddNewExplanation("M_{Ed} =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("DesignMoment"));
				// M_pl,Rd is MomentResistance, the same value as in the bending section.
				formulasBlock.AddNewExplanation("M_{pl,Rd} =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("DesignBendRes"));
			}
			else
			{
				// The same interaction value, with compression ratios in the label.
				formulasBlock.NewEquation("\\frac{F_c}{F_{c,Rd}} + \\frac{M_{Ed}}{M_{pl,Rd}} =",
					ToStr(ctx.InteractionTensionShearSteel, ConverterType.Coefficient), null, relation, null, ToStr(1.0, true), null);
				// "Where" precedes the four rows of this branch.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
				// The absolute value turns a negative stored force into a positive F_c.
				formulasBlock.AddNewExplanation("F_c =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignCompForce"));
				// F_c,Rd is CompressionResistance, the same value as in the buckling section.
				formulasBlock.AddNewExplanation("F_{c,Rd} =", ToStr(ctx.CompressionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("DesignCompRes"));
				// M_Ed is BoltMomentForce.
				formulasBlock.AddNewExplanation("M_{Ed} =", ToStr(ctx.BoltMomentForce, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("DesignMoment"));
				// M_pl,Rd is MomentResistance.
				formulasBlock.AddNewExplanation("M_{pl,Rd} =", ToStr(ctx.MomentResistance, ConverterType.Moment), MomentUnitStr, explanationsResourceProvider.GetString("DesignBendRes"));
			}

			// Flushes whichever branch's rows were queued.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the stand-off steel interaction section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Produces no stand-off concrete interaction in this report.
		/// </summary>
		public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
		{
			// The empty string drops the section.
			return string.Empty;
		}

		/// <summary>
		/// Builds the steel tension–shear interaction section, or a note explaining why it is not
		/// needed, depending on anchor type and contact.
		/// </summary>
		public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
		{
			// For example, 0.61 prints "<=" 1 and 1.05 prints ">" 1.
			string relation = ctx.InteractionTensionShearSteelBasic <= 1.0 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();
			// A type-based code reference for the utilisation check.
			string steelDesignProMemberDescription = AnchorsHelper.GetEuropeanUtilizationTensionShearCodeReference(CodeReferenceProvider, ctx.AnchorType);
			// The header is written before the type tests, so even a note-only section carries the
			// title.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearSteel"), steelDesignProMemberDescription);

			// Straight and general anchors skip the quadratic interaction when mortar with
			// non-zero grout is present, because the lever-arm shear formula already covers it.
			if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType) || AnchorCalculatorHelper.IsGeneralAnchor(ctx.AnchorType))
			{
				// This test needs both the contact type and GroutTh, so a mortar contact with zero
				// grout still gets the quadratic equation.
				if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
				{
					// The two localized sentences are joined with a space into one note.
					formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("SteelInteractionNotRequiredInCaseOfShearLoadWithLeverArm") + " " +
					explanationsResourceProvider.GetString("ItIsCoveredByShearLoadWithLeverArmEquation"), true, EquationPart.Text);
					// The note is followed by one blank line, before the closing blank line below.
					formulasBlock.NewBlankLine(1);
				}
				else
				{
					// The quadratic form for straight and general anchors without mortar grout.
					AddQuadraticInteractionEquationForSteel(ctx, relation, formulasBlock);
				}
			}
			else if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType))
			{
				// Washer plates and hooks always get this note and never an equation.
				formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("InteractionOfSteelFailureInTensionAndShearIsNotNecessaryBecause"), true, EquationPart.Text);
				// One blank line after the note, like the mortar case.
				formulasBlock.NewBlankLine(1);
			}
			else if (AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType))
			{
				// Headed studs always get the quadratic form.
				AddQuadraticInteractionEquationForSteel(ctx, relation, formulasBlock);
			}
			else if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
			{
				// Reinforcement uses the F_t,Rd and F_s,Rd labels but the same interaction value.
				AddQuadraticInteractionEquationForSteelReinforcement(ctx, relation, formulasBlock);
			}

			// Flushes rows queued by the helpers. The note paths queue none.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// An anchor type matching no branch returns only the header and the blank lines.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Appends the quadratic steel interaction, with N_Rd,s and V_Rd,s rows, to the caller's
		/// block. The caller must flush it.
		/// </summary>
		private void AddQuadraticInteractionEquationForSteel(BoltCheckResData ctx, string relation, FormulasBlock formulasBlock)
		{
			// For example, ratios of 0.6 and 0.5 give 0.36 + 0.25 = 0.61.
			formulasBlock.NewEquation("\\left( \\frac{N_{Ed}}{N_{Rd,s}} \\right) ^2 + \\left( \\frac{V_{Ed}}{V_{Rd,s}} \\right) ^2 =",
					ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.Coefficient), null, relation, null, ToStr(1.0, true), null); 
			// "Where" precedes the four rows.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// N_Ed is |BoltTensionForce|.
			formulasBlock.AddNewExplanation("N_{Ed} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"));
			// N_Rd,s is BoltTensionResistance, under the Nrks label key.
			formulasBlock.AddNewExplanation("N_{Rd,s} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nrks"));
			// V_Ed is BoltShearForce.
			formulasBlock.AddNewExplanation("V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("VUttSteel"));
			// V_Rd,s is BoltShearResistanceAnchor, under the Vrks label key.
			formulasBlock.AddNewExplanation("V_{Rd,s} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vrks"));
		}

		/// <summary>
		/// The reinforcement variant of the quadratic interaction, identical in values but labelled
		/// F_t,Rd and F_s,Rd.
		/// </summary>
		private void AddQuadraticInteractionEquationForSteelReinforcement(BoltCheckResData ctx, string relation, FormulasBlock formulasBlock)
		{
			// The same InteractionTensionShearSteelBasic value as the non-reinforcement helper.
			formulasBlock.NewEquation("\\left( \\frac{N_{Ed}}{F_{t,Rd}} \\right) ^2 + \\left( \\frac{V_{Ed}}{F_{s,Rd}} \\right) ^2 =",
					ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.Coefficient), null, relation, null, ToStr(1.0, true), null);
			// "Where" precedes the four rows.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// N_Ed is |BoltTensionForce|.
			formulasBlock.AddNewExplanation("N_{Ed} =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("NUttSteel"));
			// F_t,Rd is BoltTensionResistance.
			formulasBlock.AddNewExplanation("F_{t,Rd} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nrks"));
			// V_Ed is BoltShearForce.
			formulasBlock.AddNewExplanation("V_{Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("VUttSteel"));
			// F_s,Rd is BoltShearResistanceAnchor, the value printed in the reinforcement shear
			// section.
			formulasBlock.AddNewExplanation("F_{s,Rd} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Vrks"));
		}


		/// <summary>
		/// Builds the concrete tension–shear interaction with exponent 1.5, listing every concrete
		/// unity check that can govern.
		/// </summary>
		public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
		{
			// The relation uses InteractionTensionShearConcrete.
			string relation = ctx.InteractionTensionShearConcrete <= 1.0 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			// A fresh block.
			FormulasBlock formulasBlock = new FormulasBlock();

			// The header cites an EN 1992 clause.
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearCrt"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS1));
			// Example: utilisations of 0.6 and 0.5 give 0.465 + 0.354 ≈ 0.82.
			formulasBlock.NewEquation("(\\frac{N_{Ed}}{N_{Rd,i}})^{" + ToStr(1.5, true) + "} + (\\frac{V_{Ed}}{V_{Rd,i}})^{" + ToStr(1.5, true) + "} =",
					ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Coefficient), null, relation, null, ToStr(1.0, true), null); 
			// "Where" precedes the two naming rows and the five unity-check rows.
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Text);
			// These two rows carry no value. They only name the governing ratios, and the
			// individual utilisations follow below.
			formulasBlock.AddNewExplanation("\\frac{N_{Ed}}{N_{Rd,i}}", null, null, explanationsResourceProvider.GetString("MaxTensionUtCrt"));
			// Like the tension row before it, this passes null for value and unit.
			formulasBlock.AddNewExplanation("\\frac{V_{Ed}}{V_{Rd,i}}", null, null, explanationsResourceProvider.GetString("MaxShearUtCrt"));

			// Unity checks use ConverterType.CheckValue and CheckValueUnitStr, not a force unit.
			formulasBlock.AddNewExplanation("\\frac{N_{Ed,g}}{N_{Rd,c}} =", ToStr(ctx.UnityCheckConeTensionRes, ConverterType.CheckValue), CheckValueUnitStr,
				explanationsResourceProvider.GetString("CrtBreakoutFailure"));
			// Pull-out utilisation, the same field as the pull-out sections' relation.
			formulasBlock.AddNewExplanation("\\frac{N_{Ed}}{N_{Rd,p}} =", ToStr(ctx.UnityCheckConcretePullOutRes, ConverterType.CheckValue), CheckValueUnitStr,
				explanationsResourceProvider.GetString("CrtPulloutFailure"));
			// The blow-out ratio reads UnityCheckConcreteEdgefailureRes, the field the blow-out
			// section uses.
			formulasBlock.AddNewExplanation("\\frac{N_{Ed}}{N_{Rd,cb}} =", ToStr(ctx.UnityCheckConcreteEdgefailureRes, ConverterType.CheckValue), CheckValueUnitStr,
				explanationsResourceProvider.GetString("CrtBlowoutFailure"));
			// Shear breakout utilisation.
			formulasBlock.AddNewExplanation("\\frac{V_{Ed}}{V_{Rd,c}} =", ToStr(ctx.UnityCheckConcreteShearBreakOutRes, ConverterType.CheckValue), CheckValueUnitStr,
				explanationsResourceProvider.GetString("CrtEdgeFailure"));
			// Pry-out utilisation.
			formulasBlock.AddNewExplanation("\\frac{V_{Ed}}{V_{Rd,cp}} =", ToStr(ctx.UnityCheckPryOutfailureResistanceRes, ConverterType.CheckValue), CheckValueUnitStr,
				explanationsResourceProvider.GetString("CrtPryoutFailure"));

			// Flushes every row.
			formulasBlock.GetExplanations();

			// Closing blank line.
			formulasBlock.NewBlankLine();
			// Returns the concrete interaction section.
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Entry point: results must be a BoltCheckResData, otherwise ArgumentException is thrown.
		/// Order matters: formulas first, then detailing, then supplementary reinforcement. The two
		/// inserts then place the not-checked and failing notes before the formulas.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			// The as cast yields null both for a null argument and for another result type, so
			// both end in the exception below.
			BoltCheckResData ctx = results as BoltCheckResData;
			if (ctx == null)
			{
				// nameof keeps the parameter name in the exception in step with the signature.
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));
			}

			// tex accumulates all content for this result. Its HTML is read once at the end.
			TexGenerator tex = new TexGenerator();
			// Passing this lets the shared helper use this class's European formula overrides.
			PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers.FormulaHelper.GenerateAndAppendFormulas(ctx, tex, this);

			// Detailing text is added only when the status is not OK and detailing checks exist.
			if (!ctx.IsDetailingStatusOK)
			{
				// A null DetailingChecksAnchor skips the message even when the status is not OK.
				if (ctx.DetailingChecksAnchor != null)
				{
					// The detailing code reference is built by InitializeDetailingCodeReference on
					// each call.
					string detailingResult = DetailingMessageFactory.GenerateDetailingMessage(
						ctx,
						InitializeDetailingCodeReference(),
						explanationsResourceProvider);

					// The detailing text is appended after the formulas produced above.
					tex.AddCalculationDescription(detailingResult);
				}
			}

			// The supplementary reinforcement info is appended on every call, whatever the
			// detailing status.
			tex.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(ctx, this, CodeReferenceProvider, explanationsResourceProvider));


			// Both calls insert before the formulas, so the failing info inserted second should
			// end up above the not-checked messages, assuming each insert goes to the front.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetNotCheckedMessages(ctx), tex);
			// GetFailingInfo is built after the not-checked list, and each list is passed to the
			// same insertion helper.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), tex);


			// Returns everything collected in tex as one HTML string.
			return tex.GetHtmlContent();
		}

		/// <summary>
		/// Collects the failure notes shown ahead of the formulas: shared concrete failures from
		/// CommonFormulas, then the hook-length note from this class.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			// Starts empty, so no messages means an empty list is returned.
			List<string> conceteFailures = new List<string>();

			// Each CommonFormulas call receives the same list and the result object.
			CommonFormulas.AddMessageThatConeCheckInTensionFailed(conceteFailures, ctx, explanationsResourceProvider);
			// The edge check in shear follows the cone check in tension.
			CommonFormulas.AddMessageThatEdgeCheckInShearFailed(conceteFailures, ctx, explanationsResourceProvider);
			// The third shared message.
			CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(conceteFailures, ctx, explanationsResourceProvider);
			// The different-types message also receives a concrete code reference built here.
			CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(conceteFailures, ctx,
				CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_ETA_IssueDate25022022_CS6), explanationsResourceProvider);


			// The hook-length message is added last, after the shared concrete failure messages.
			AddMessageThatHookHasInsufficientLength(conceteFailures, ctx);

			// Returned in insertion order.
			return conceteFailures;
		}

		/// <summary>
		/// Applies only to hook and reinforcement anchors with insufficient anchorage length. The
		/// message cites l_b,min.
		/// </summary>
		private void AddMessageThatHookHasInsufficientLength(List<string> failingInfo, BoltCheckResData ctx) {
			// Only hook and reinforcement anchors are considered, the same pair routed to the
			// anchorage-length pull-out.
			if (AnchorCalculatorHelper.IsHookAnchor(ctx.AnchorType) ||
				AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType)) {
				// Nothing is added when the anchorage length is sufficient.
				if (!ctx.IsAnchorageLengthSufficient) {
					// Joined with single spaces: the localized text, the l_b,min value, the unit
					// with a period, and the code reference in parentheses.
					failingInfo.Add(String.Join(" ",
						explanationsResourceProvider.GetString("EmbedmentDepthShouldBeGreaterOrEqualTo"), ToStr(ctx.AnchorageLengthMinimum, ConverterType.Length),
						LengthUnitStr + ".", "(" + CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS12) + ")"));
				}
			}
		}


		/// <summary>
		/// Builds the notes about checks not covered by this report, produced only under a non-zero
		/// tension force.
		/// </summary>
		private List<string> GetNotCheckedMessages(BoltCheckResData ctx)
		{
			// Starts empty and may stay empty.
			var failingInfos = new List<string>();

			// No notes are produced when the tension force is zero, because those unprovided
			// checks apply only under tension.
			if (!ctx.BoltTensionForce.IsZero())
			{
				// General anchors share the straight-anchor message.
				if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType) || AnchorCalculatorHelper.IsGeneralAnchor(ctx.AnchorType))
				{
					// The message includes HTML bullets, so the list item carries markup.
					string info = GetMessageAnchorTypeStraight();
					// One entry for straight and general anchors.
					failingInfos.Add(info);
				}
				else if (AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType))
				{
					// Washer plates and hooks get a single sentence about cast-in anchors with a
					// steel code reference, ending in a period.
					failingInfos.Add(explanationsResourceProvider.GetString("CastInAnchorIsAssumed") + " " +
						explanationsResourceProvider.GetString("SteelChecksArePerformedAccordingTo") + " " + CodeReferenceProvider.GetSteel(ReferenceSteel.REF_STEEL_EN1993_CS33) + ".");
				}
			}
			// Headed studs and reinforcement anchors get no note here.
			return failingInfos;
		}


		/// <summary>
		/// Lists the tension checks that the relevant product specification must cover instead, as
		/// HTML bullets, followed by a note on blow-out.
		/// </summary>
		private string GetMessageAnchorTypeStraight()
		{
			// A StringBuilder gathers the lead sentence, the bullet list and the closing note.
			StringBuilder msg = new StringBuilder();
			// The lead sentence ends with a colon, followed directly by the list.
			msg.Append(explanationsResourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided") + " " +
				explanationsResourceProvider.GetString("RelevantEuropeanTechnicalProductSpecification") + ":");
			// Each bullet is the check name, the anchor kind in parentheses, and a code reference
			// after " - ".
			string postInstalledMechanicalAnchorsInfo = explanationsResourceProvider.GetString("PullOutFailureOfFastener") +
				" (" + explanationsResourceProvider.GetString("ForPostInstalledMechanicalAnchors") + ") - " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS33);
			// The bonded-anchor bullet follows the same pattern.
			string bondeAnchorsInfo = explanationsResourceProvider.GetString("CombinedPullOutAndConcreteFailure") + " (" + explanationsResourceProvider.GetString("ForPostInstalledBondedAnchors") + ") - " +
				CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS25);
			// The splitting bullet has no parenthesised anchor kind.
			string fasteningConcreteSplittingInfo = explanationsResourceProvider.GetString("ConcreteSplittingFailure") + " - " + CodeReferenceProvider.GetConcrete(ReferenceConcrete.REF_CONCRETE_EN1992_CS27);

			// The three bullets are wrapped in one list, in the order mechanical, bonded,
			// splitting.
			msg.Append(FormulasBlock.UlWrapper(FormulasBlock.LiWrapper(postInstalledMechanicalAnchorsInfo) + FormulasBlock.LiWrapper(bondeAnchorsInfo)
				+ FormulasBlock.LiWrapper(fasteningConcreteSplittingInfo)));
			// The blow-out sentence is appended directly after the list with a trailing period.
			msg.Append(explanationsResourceProvider.GetString("ConcreteBlowOutFailureIsProvidedOnlyForSpecifiedAnchors") + ".");

			// Returns the combined HTML message.
			return msg.ToString();
		}

		/// <summary>
		/// Returns the tensile area when threads lie in the shear plane, and the gross area
		/// otherwise.
		/// </summary>
		private static double GetBoltTensileArea(BoltCheckResData ctx)
		{
			// For example, with threads in the shear plane an M20 bolt uses its tensile area, and
			// otherwise its full gross area.
			return ctx.ShearPlaneThread ? ctx.ConnectorTensileArea : ctx.ConnectorGrossArea;
		}

		/// <summary>
		/// Pairs with GetBoltTensileArea: both branch on ShearPlaneThread, so each area value is
		/// shown with the label of the area actually used, as long as both keep the same condition.
		/// </summary>
		private string GetBoltTensileAreaExplanation(BoltCheckResData ctx)
		{
			// Returns the AbTensile label text for threaded shear planes and GrossArea otherwise.
			return ctx.ShearPlaneThread ? explanationsResourceProvider.GetString("AbTensile") : explanationsResourceProvider.GetString("GrossArea");
		}
	}
}
