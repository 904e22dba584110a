/*
 * Renders the AUS concrete-block bearing check as HTML. GetFormulas casts the result, throwing on
 * any other type, and adds the single block from GetConcreteBlockBearingResistanceFormula to a
 * TexGenerator. That block compares the design bearing strength with the average stress, or shows
 * only a note when the result has zero-stress areas.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic;
using PrideZa.Connections.PresentationLogic.Models;
using PrideZa.SteelCommon.Translations;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.PresentationLogic.Formulas;

namespace PrideZa.Connections.Report.Formulas.AUS
{
	/// <summary>
	/// FormulasGenerator ConcreteBlockFormulas for AUS
	/// </summary>
	public class ConcreteBlockFormulasAUS : FormulasGenerator
	{
		/// <summary>
		/// Source of all localized texts; it is assigned once in the constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// ConcreteBlockFormulasAUS
		/// </summary>
		public ConcreteBlockFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetConcreteBlockBearingResistanceFormula(ConcreteBlockCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock resultsBlock = new FormulasBlock();

			resultsBlock.NewHeader(explanationsResourceProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.AUS.CrtBlockBearRes);

			// The header is already added, so the zero-stress note returned here carries it; the
			// equation and explanations are skipped.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(resultsBlock, explanationsResourceProvider);
			}

			//equation
			resultsBlock.NewEquation($"\\phi f_b =", ToStr(ctx.CrtBearingStrength, ConverterType.Stress), StressUnitStr, uc, $"\\sigma =", ToStr(ctx.AverageStress, ConverterType.Stress), StressUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// The f_b formula is text only. For example, f_c' = 32 and A_2/A_1 = 4 give 0.9·32·2 =
			// 57.6, which reaches the 1.8·f_c' cap of 57.6. The value printed for f_b is the
			// precomputed ctx.FckExt, and the formula's label is the lowercased "Where" text.
			string fbEq = FormulasBlock.GetNewFormula(
						$@"f_b ={ToStr(0.9, true)}\cdot f_c' \cdot \sqrt{{\frac{{A_2}}{{A_1}}}}
																{"\\le"}{ToStr(1.8, true)}\cdot f_c'"
						, (explanationsResourceProvider.GetString("Where")).ToLower());
			string fcEq = FormulasBlock.GetNewExplanation(@"f_c'=", ToStr(ctx.Fck, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), null, " ", true);
			string a1Eq = FormulasBlock.GetNewExplanation(@"A_1=", ToStr(ctx.Aeff, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("A1"), null, " ", true);
			string a2Eq = FormulasBlock.GetNewExplanation(@"A_2=", ToStr(ctx.Aeff2, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("A2"), null, " ", true);
			// Nests the f_c', A_1 and A_2 rows in a list item under the f_b formula, all placed
			// after the localized f_b description.
			string fbExplanation = (explanationsResourceProvider.GetString("fb")) + FormulasBlock.UlWrapper(fbEq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fcEq + a1Eq + a2Eq)));

			// The f_b row passes true for the wrapper flag because fbExplanation already carries
			// its own list markup.
			resultsBlock.AddNewExplanation(@"f_b = ", ToStr(ctx.FckExt, ConverterType.Stress), StressUnitStr, fbExplanation, true, true);
			// The φ value goes through ToStr with a flag instead of a converter type, and it
			// carries no unit.
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiCrt, true), null, explanationsResourceProvider.GetString("phiCapacityFactor"), noExplWrapper: false, newEquation: true);

			resultsBlock.GetExplanations();
			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}
		/// <inheritdoc />
		public override string GetFormulas(IBaseCheckResData results)
		{
			ConcreteBlockCheckResData ctx = results as ConcreteBlockCheckResData;
			if (ctx == null)
			{
				throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));
			}
			TexGenerator calc = new TexGenerator();
			calc.AddCalculationDescription(GetConcreteBlockBearingResistanceFormula(ctx));
			return calc.GetHtmlContent();
		}
	}
}
