/*
 * Renders the AISC LRFD weld check and base-metal check as report formula blocks, using φ·R_n
 * where the ASD generator uses R_n/Ω. Both methods only format values that WeldCheckResData
 * already holds. Each builds a FormulasBlock in a fixed order: a header with the code reference,
 * the resistance equation against the force, a "Where" line, term explanations, then
 * GetExplanations, NewBlankLine and GetFormulasBlock. The PJP weld type selects the code reference
 * and the A_BM and HSS variants. Fire design appends k_{w,θ} to the equation and adds its
 * explanation.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Formulas.AISC
{
	public class WeldFormulasLRFD : IWeldFormulasGeneratorAISC
	{
		private IExplanationsResourceProvider _explanationsResourceProvider;
		private ICheckResultDetailsResourceProvider _checkResultDetailsResourceProvider;

		public WeldFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
		{
			_explanationsResourceProvider = explanationsResourceProvider;
			_checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
		}

		/// <summary>
		/// Returns Weld Resistance Formula
		/// </summary>
		public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
		{
			// PJP controls the code reference and the optional HSS note below.
			bool pjp = ctx.WeldType2.IsPJP();

			// A unity check of 0.95 shows ">=", while 1.05 shows "<". A value of exactly 1 is
			// shown as passing.
			string ratioBodyOperator = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// Picks the same J and F reference identifiers as the ASD generator: J for PJP, F
			// otherwise.
			string weldReference = pjp ? S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_J) : S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_F);

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(_explanationsResourceProvider.GetString("WeldCheck"), weldReference);
			// With fire design, the factor only appears in the equation text. WeldResistance is
			// printed unchanged.
			if (ctx.FireDesign)
			{
				fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nw} \\cdot A_{we} \\cdot k_{w,\\theta}=",
				S.ToStr(ctx.WeldResistance, ConverterType._6Digits),
				S.ForceUnitStr,
				ratioBodyOperator,
				"F_n =",
				S.ToStr(ctx.Fn, ConverterType._6Digits),
				S.ForceUnitStr
			);
			}
			else
			{
				fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nw} \\cdot A_{we} =",
				S.ToStr(ctx.WeldResistance, ConverterType._6Digits),
				S.ForceUnitStr,
				ratioBodyOperator,
				"F_n =",
				S.ToStr(ctx.Fn, ConverterType._6Digits),
				S.ForceUnitStr
			);
			}

			fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"), false, EquationPart.FirstString, "span");

			// The directional branch explains F_nw = 0.6·F_EXX·(1 + 0.5·sin^1.5 θ). At θ = 0 the
			// bracket is 1, so it reduces to the plain 0.6·F_EXX form. The printed value is
			// ctx.FnWeld.
			if (ctx.UseDirectionalStrengthIncrease)
			{
				string subFormula = FormulasBlock.GetNewFormula($@"F_{{nw}} = { S.ToStr(0.6, true) } \cdot F_{{EXX}} \cdot (1 +{S.ToStr(0.5, true)} \cdot sin^{{{S.ToStr(1.5, true)}}} \theta)", _explanationsResourceProvider.GetString("Where").ToLower());
				string subExplanation1 = FormulasBlock.GetNewExplanation($@"F_{{EXX}} =", S.ToStr(ctx.Fexx, ConverterType._8Digits), S.StressUnitStr, _explanationsResourceProvider.GetString("Fexx"), null, " ", true);
				string subExplanation2 = FormulasBlock.GetNewExplanation($@"\theta =", S.ToStr(ctx.ThetaWeld, ConverterType._5Digits), S.AngleUnitStr, _explanationsResourceProvider.GetString("thetaWeld_FromLongAxis"), null, "", true);

				string explanationStr = _explanationsResourceProvider.GetString("Fnw") + FormulasBlock.UlWrapper(subFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation1 + subExplanation2)));

				fb.AddNewExplanation(
					"F_{nw} =",
					S.ToStr(ctx.FnWeld, ConverterType._8Digits),
					S.StressUnitStr,
					explanationStr
				);
			}
			else
			{
				string subFormula = FormulasBlock.GetNewFormula($@"F_{{nw}} = { S.ToStr(0.6, true) } \cdot F_{{EXX}}", _explanationsResourceProvider.GetString("Where").ToLower());
				string subExplanation1 = FormulasBlock.GetNewExplanation($@"F_{{EXX}} =", S.ToStr(ctx.Fexx, ConverterType._8Digits), S.StressUnitStr, _explanationsResourceProvider.GetString("Fexx"), null, " ", true);
				// The HSS note is listed only for non-PJP welds. In the directional branch, the θ
				// explanation takes this slot instead.
				string subExplanation2 = pjp ? string.Empty : FormulasBlock.LiWrapper(_explanationsResourceProvider.GetString("HssWelds"));

				string explanationStr = _explanationsResourceProvider.GetString("Fnw") + FormulasBlock.UlWrapper(subFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation1 + subExplanation2)));

				fb.AddNewExplanation(
					"F_{nw} =",
					S.ToStr(ctx.FnWeld, ConverterType._8Digits),
					S.StressUnitStr,
					explanationStr
					);
			}

			// The A_we value is WeldElemArea.
			fb.AddNewExplanation(
				$@"A_{{we}} =",
				S.ToStr(ctx.WeldElemArea, ConverterType._4Digits),
				S.AreaUnitStr,
				_explanationsResourceProvider.GetString("Awe"),
				false,
				true,
				false
				);

			// φ is printed from ctx.PhiW with the "phiWresFactor" label, in both this block and
			// the base-metal block.
			fb.AddNewExplanation(
				$@"\phi =", S.ToStr(ctx.PhiW, true), null,
				_explanationsResourceProvider.GetString("phiWresFactor"),
				false, true, false
				);

			if (ctx.FireDesign)
			{
				// The k_{w,θ} text comes from the check-result-details provider.
				fb.AddNewExplanation(
					$@"k_{{w,\theta}} =", S.ToStr(ctx.kwTheta, ConverterType._10TightSignificand), null,
					_checkResultDetailsResourceProvider.GetString("kwTheta"),
					false, true, false
					);
			}

			// Called before GetExplanations so that the shared helper's additions end up inside
			// this block.
			CommonFormulas.AddStresses(fb, ctx, S);
			fb.GetExplanations();
			fb.NewBlankLine();

			return fb.GetFormulasBlock();
		}

		/// <summary>
		/// Returns BaseMetal Resistance Formula
		/// </summary>
		public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
		{
			bool pjp = ctx.WeldType2.IsPJP();

			// Uses the base-metal unity check, which is independent of the weld result.
			string ratioBodyOperator = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// PJP cites J; other welds cite E, as in the ASD base-metal block.
			string baseMetalReference = pjp ? S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_J) : S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_E);

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(_explanationsResourceProvider.GetString("BaseMetalCheck"), baseMetalReference);

			if (ctx.FireDesign)
			{
				fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nBM} \\cdot A_{BM} \\cdot k_{w,\\theta}=",
				S.ToStr(ctx.BaseMetalResistance, ConverterType._6Digits),
				S.ForceUnitStr,
				ratioBodyOperator,
				"F_n =",
				S.ToStr(ctx.Fn, ConverterType._6Digits),
				S.ForceUnitStr
			);
			}
			else
			{
				fb.NewEquation("\\phi R_n = \\phi \\cdot F_{nBM} \\cdot A_{BM} =",
				S.ToStr(ctx.BaseMetalResistance, ConverterType._6Digits),
				S.ForceUnitStr,
				ratioBodyOperator,
				"F_n =",
				S.ToStr(ctx.Fn, ConverterType._6Digits),
				S.ForceUnitStr
			);
			}

			fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"), false, EquationPart.FirstString, "span");

			// The F_nBM explanation nests 0.6·F_u with F_u taken from FuBaseMetal.
			string subFormula1 = FormulasBlock.GetNewFormula($@"F_{{nBM}} = {S.ToStr(0.6, true)} \cdot F_u", _explanationsResourceProvider.GetString("Where").ToLower());
			string subExplanation1 = FormulasBlock.GetNewExplanation($@"F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType._8Digits), S.StressUnitStr, _explanationsResourceProvider.GetString("Fup_AM"), null, " ", true);
			string subExplanation2 = FormulasBlock.GetNewExplanation($@"A_{{we}} =", S.ToStr(ctx.Awe, ConverterType._4Digits), S.AreaUnitStr, _explanationsResourceProvider.GetString("Awe"), null, " ", true);

			string explanationStr1 = _explanationsResourceProvider.GetString("Fnbm") + FormulasBlock.UlWrapper(subFormula1 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation1)));

			// A_BM is explained as equal to A_we for PJP, and as A_we·√2 otherwise. For example,
			// A_we = 50 mm² gives about 70.7 mm². The value printed is ctx.Abm.
			string subFormula2 = pjp ? FormulasBlock.GetNewFormula($@"A_{{BM}} = A_{{we}}", _explanationsResourceProvider.GetString("Where").ToLower()) :
				FormulasBlock.GetNewFormula($@"A_{{BM}} = A_{{we}} \cdot \sqrt{{2}}", _explanationsResourceProvider.GetString("Where").ToLower());
			string explanationStr2 = _explanationsResourceProvider.GetString("Abm") + FormulasBlock.UlWrapper(subFormula2 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation2)));

			fb.AddNewExplanation(
				$@"F_{{nBM}} =", S.ToStr(ctx.Fnbm, ConverterType._8Digits), S.StressUnitStr,
				explanationStr1
				);
			fb.AddNewExplanation(
				$@"A_{{BM}} =", S.ToStr(ctx.Abm, ConverterType._4Digits), S.AreaUnitStr,
				explanationStr2
				);
			fb.AddNewExplanation(
				$@"\phi =", S.ToStr(ctx.PhiW, true), null,
				_explanationsResourceProvider.GetString("phiWresFactor"),
				false, true, false
				);
			// The fire factor explanation is added last, after φ, matching the order of terms in
			// the equation.
			if (ctx.FireDesign)
			{
				fb.AddNewExplanation(
					$@"k_{{w,\theta}} =", S.ToStr(ctx.kwTheta, ConverterType._10TightSignificand), null,
					_checkResultDetailsResourceProvider.GetString("kwTheta"),
					false, true, false
					);
			}

			// No stress lines are added to the base-metal block, so it closes straight after the
			// term explanations.
			fb.GetExplanations();
			fb.NewBlankLine();

			return fb.GetFormulasBlock();
		}
	}
}
