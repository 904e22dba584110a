/*
 * Renders the HK concrete block compressive check as one HTML formula block. GetFormulas checks
 * the result type and passes the result to the single builder. That builder compares average
 * stress σ_c with bearing strength ω, then explains ω and the effective-area offset c through
 * nested sub-formulas. If the block has zero-stress areas, a note replaces the equations.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.HK
{
	public class ConcreteBlockFormulasHK : FormulasGenerator
	{
		private readonly IExplanationsResourceProvider explanationsResourceProvider;

		public ConcreteBlockFormulasHK(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx)
		{
			// A stress of ω or below passes, so the relation reads σ_c ≤ ω, written as σ_c on the
			// left with "<=".
			string degreeOfU = (ctx.UnityCheckStress <= 1) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.HK.CrtBlockCompRes);

			// The header is added before this test, so the zero-area note is built on a block that
			// already carries the heading, and every equation below is skipped.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroEffectiveArea(formulasBlock, explanationsResourceProvider);

			formulasBlock.NewEquation("\\sigma_c =",
				ToStr(ctx.AverageStress, ConverterType.Stress),
				StressUnitStr,
				degreeOfU,
				"\\omega =",
				ToStr(ctx.CrtBearingStrength, ConverterType.Stress),
				StressUnitStr);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// ω is shown as 0.6·f_cu, with Fck displayed under the f_cu label. For example, f_cu =
			// 30 MPa gives 18 MPa. The value printed in the row is CrtBearingStrength and is not
			// recomputed here.
			string formula = FormulasBlock.GetNewFormula(@"\omega =" + ToStr(0.6, true) + @"\cdot f_{cu}", $"{explanationsResourceProvider.GetString("Where").ToLower()}");

			string explanation = FormulasBlock.GetNewExplanation(
				"f_{cu} =",
				ToStr(ctx.Fck, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("fcu_HK"),
				handleUI: true);

			var explanationContent = explanationsResourceProvider.GetString("CrtBearingRes_HK") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanation)));
			formulasBlock.AddNewExplanation(
				"\\omega =",
				ToStr(ctx.CrtBearingStrength, ConverterType.Stress),
				StressUnitStr,
				explanationContent,
				handleUI: true,
				isDisplayBlock: true,
				additionalTag: false);

			// The offset is c = t_p·√(p_yp / (3ω)). For example, t_p = 20 mm, p_yp = 275 MPa and ω
			// = 18 MPa give √(275/54) ≈ 2.26, so c ≈ 45 mm; the row prints the stored
			// EffAreaOffset.
			string formulaC = FormulasBlock.GetNewFormula(@"c = t_p \cdot \sqrt{\dfrac{p_{yp}}{" + ToStr(3.0, false) + @"\cdot \omega}}", $"{explanationsResourceProvider.GetString("Where").ToLower()}");

			string explanationTp = FormulasBlock.GetNewExplanation("t_p =",
				ToStr(ctx.BasePlateThickness, ConverterType.Thickness),
				ThicknessUnitStr, explanationsResourceProvider.GetString("BasePlateTh"),
				handleUI: true);

			string explanationPyp = FormulasBlock.GetNewExplanation("p_{yp} =",
				ToStr(ctx.BasePlateFy, ConverterType.Stress),
				StressUnitStr,
				explanationsResourceProvider.GetString("DesignYieldStrengthBasePlate"),
				handleUI: true);

			// Uses the same nested layout as the ω row: heading text, the formula, then an inner
			// list with the t_p and p_yp rows.
			var effContent = explanationsResourceProvider.GetString("EffectiveAreaOverlap") + FormulasBlock.UlWrapper(formulaC + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanationTp + explanationPyp)));
			formulasBlock.AddNewExplanation("c =",
				ToStr(ctx.EffAreaOffset, ConverterType.Length),
				LengthUnitStr,
				effContent,
				handleUI: true,
				isDisplayBlock: true, additionalTag: false);

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			// A result of another type, or null, throws ArgumentException.
			if (!(results is ConcreteBlockCheckResData ctx))
				throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));

			var htmlFormulasBuilder = new TexGenerator();
			htmlFormulasBuilder.AddCalculationDescription(GetConcreteBlockCompressiveResistanceFormula(ctx));
			return htmlFormulasBuilder.GetHtmlContent();
		}
	}
}
