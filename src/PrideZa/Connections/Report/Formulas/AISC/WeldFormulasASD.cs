/*
 * Renders the AISC ASD weld check and base-metal check as formula blocks for the report. Both
 * methods read precomputed results from WeldCheckResData and only format them; no strength is
 * calculated here. Each method builds a FormulasBlock in a fixed order: a header with the code
 * reference, the main resistance equation compared against the force, a "Where" line, one
 * explanation per term, then the closing calls. The weld type (PJP or not) picks the code
 * reference and some sub-formulas. Fire design adds the k_{w,θ} factor to both the equation and
 * the explanations.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
	public class WeldFormulasASD : IWeldFormulasGeneratorAISC
	{
		private IExplanationsResourceProvider _explanationsResourceProvider;
		private ICheckResultDetailsResourceProvider _checkResultDetailsResourceProvider;

		public WeldFormulasASD(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
		{
			_explanationsResourceProvider = explanationsResourceProvider;
			_checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
		}

		/// <summary>
		/// Returns Weld Resistance Formula
		/// </summary>
		public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
		{
			// PJP controls both the code reference and whether the HSS note is added to the F_nw
			// explanation.
			bool pjp = ctx.WeldType2.IsPJP();

			// A unity check of 0.85 shows ">=" (resistance at least the force), while 1.2 shows
			// "<". A value of exactly 1 counts as passing.
			string ratioBodyOperator = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// PJP welds cite the J reference; other welds cite F.
			string weldReference = pjp ? S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_J) : S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_F);

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(_explanationsResourceProvider.GetString("WeldCheck"), weldReference);
			// Only the displayed equation text changes with fire design. WeldResistance is printed
			// as stored, with no factor applied here.
			if (ctx.FireDesign)
			{
				fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nw} \\cdot A_{we}}{\\Omega} \\cdot k_{w,\\theta}=",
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
				fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nw} \\cdot A_{we}}{\\Omega} =",
					S.ToStr(ctx.WeldResistance, ConverterType._6Digits),
					S.ForceUnitStr,
					ratioBodyOperator,
					"F_n =",
					S.ToStr(ctx.Fn, ConverterType._6Digits),
					S.ForceUnitStr
				);
			}

			fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"), false, EquationPart.FirstString, "span");

			// With the directional increase, F_nw is explained as 0.6·F_EXX·(1 + 0.5·sin^1.5 θ).
			// At θ = 90° the bracket is 1.5, giving 0.9·F_EXX. The printed value is ctx.FnWeld,
			// not recomputed from the shown inputs.
			if (ctx.UseDirectionalStrengthIncrease)
			{
				string subFormula = FormulasBlock.GetNewFormula($@"F_{{nw}} = { S.ToStr(0.6, true) } \cdot F_{{EXX}} \cdot (1 +{S.ToStr(0.5, true)} \cdot sin^{{{S.ToStr(1.5, true)}}} \theta)", _explanationsResourceProvider.GetString("Where").ToLower());
				string subExplanation1 = FormulasBlock.GetNewExplanation($@"F_{{EXX}} =", S.ToStr(ctx.Fexx, ConverterType._8Digits), S.StressUnitStr, _explanationsResourceProvider.GetString("Fexx"), null, " ", true);
				string subExplanation2 = FormulasBlock.GetNewExplanation($@"\theta =", S.ToStr(ctx.ThetaWeld, ConverterType._5Digits), S.AngleUnitStr, _explanationsResourceProvider.GetString("thetaWeld_FromLongAxis"), null, "", true);

				// Nesting: the label text, then a list holding the sub-formula and an inner list
				// of its input explanations.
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
				// The HSS note is added only for non-PJP welds, and it replaces the θ explanation
				// used in the directional branch.
				string subExplanation2 = pjp ? string.Empty : FormulasBlock.LiWrapper(_explanationsResourceProvider.GetString("HssWelds"));

				string explanationStr = _explanationsResourceProvider.GetString("Fnw") + FormulasBlock.UlWrapper(subFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation1 + subExplanation2)));

				fb.AddNewExplanation(
					"F_{nw} =",
					S.ToStr(ctx.FnWeld, ConverterType._8Digits),
					S.StressUnitStr,
					explanationStr
					);
			}

			// The area shown as A_we is WeldElemArea, the area of the weld element being reported.
			fb.AddNewExplanation(
				$@"A_{{we}} =",
				S.ToStr(ctx.WeldElemArea, ConverterType._4Digits),
				S.AreaUnitStr,
				_explanationsResourceProvider.GetString("Awe"),
				false,
				true,
				false
				);

			fb.AddNewExplanation(
				$@"\Omega =", S.ToStr(ctx.OmegaW, true), null,
				_explanationsResourceProvider.GetString("OmegaW"),
				false, true, false
				);

			// The k_{w,θ} label comes from the check-result-details provider, not the explanations
			// provider.
			if (ctx.FireDesign)
			{
				fb.AddNewExplanation(
					$@"k_{{w,\theta}} =", S.ToStr(ctx.kwTheta, ConverterType._10TightSignificand), null,
					_checkResultDetailsResourceProvider.GetString("kwTheta"),
					false, true, false
					);
			}

			// Runs before GetExplanations so that whatever the shared helper adds to fb is
			// included in this block before it is closed.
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
			// Uses the base-metal unity check, so the operator can differ from the weld block for
			// the same weld.
			bool pjp = ctx.WeldType2.IsPJP();
			string ratioBodyOperator = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// PJP welds cite J, as in the weld block; other welds cite E.
			string baseMetalReference = pjp ? S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_J) : S.CodeReferenceProvider.GetSteel(ReferenceSteel.IdeaWeldFormulaASD_E);

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(_explanationsResourceProvider.GetString("BaseMetalCheck"), baseMetalReference);
			if (ctx.FireDesign)
			{
				fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nBM} \\cdot A_{BM}}{\\Omega} \\cdot k_{w,\\theta}=",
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
				fb.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nBM} \\cdot A_{BM}}{\\Omega} =",
				S.ToStr(ctx.BaseMetalResistance, ConverterType._6Digits),
				S.ForceUnitStr,
				ratioBodyOperator,
				"F_n =",
				S.ToStr(ctx.Fn, ConverterType._6Digits),
				S.ForceUnitStr
			);
			}
			fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"), false, EquationPart.FirstString, "span");

			string subFormula1 = FormulasBlock.GetNewFormula($@"F_{{nBM}} = {S.ToStr(0.6, true)} \cdot F_u", _explanationsResourceProvider.GetString("Where").ToLower());
			string subExplanation1 = FormulasBlock.GetNewExplanation($@"F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType._8Digits), S.StressUnitStr, _explanationsResourceProvider.GetString("Fup_AM"), null, " ", true);
			string subExplanation2 = FormulasBlock.GetNewExplanation($@"A_{{we}} =", S.ToStr(ctx.Awe, ConverterType._4Digits), S.AreaUnitStr, _explanationsResourceProvider.GetString("Awe"), null, " ", true);

			string explanationStr1 = _explanationsResourceProvider.GetString("Fnbm") + FormulasBlock.UlWrapper(subFormula1 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(subExplanation1)));

			// A_BM is explained as A_we for PJP and A_we·√2 otherwise. For example, A_we = 100 mm²
			// gives about 141.4 mm². The value printed is ctx.Abm as stored.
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
			// The Ω label here uses the "omegaWresFactor" key, while the weld block uses "OmegaW".
			fb.AddNewExplanation(
				$@"\Omega =", S.ToStr(ctx.OmegaW, true), null,
				_explanationsResourceProvider.GetString("omegaWresFactor"),
				false, true, false
				);
			if (ctx.FireDesign)
			{
				fb.AddNewExplanation(
					$@"k_{{w,\theta}} =", S.ToStr(ctx.kwTheta, ConverterType._10TightSignificand), null,
					_checkResultDetailsResourceProvider.GetString("kwTheta"),
					false, true, false
					);
			}

			// Unlike the weld block, no stresses are added before closing.
			fb.GetExplanations();
			fb.NewBlankLine();

			return fb.GetFormulasBlock();
		}
	}
}
