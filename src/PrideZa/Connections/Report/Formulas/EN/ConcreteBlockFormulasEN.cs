/*
 * Turns the result of a concrete block bearing check into an HTML report section. GetFormulas is
 * the only entry point: it checks the result type and passes it to the private builder. The
 * builder writes a header, then either a note or the check equation with its explanations. It
 * reads every value from the result object and computes nothing itself. Every label and
 * explanation comes from the resource provider given to the constructor.
 */
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.Connections.Report.Formulas.EN
{
	public class ConcreteBlockFormulasEN : FormulasGenerator
	{
		/// <summary>
		/// Set once in the constructor and used to look up every localized label by key.
		/// </summary>
		private IExplanationsResourceProvider _explanationsResourceProvider;

		public ConcreteBlockFormulasEN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			_explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetConcreteBlockBearingResistanceFormula(ConcreteBlockCheckResData ctx)
		{
			// A unity check of exactly 1 still counts as satisfied. For 0.8 the equation prints
			// f_jd >= sigma, and for 1.2 it prints f_jd < sigma.
			string isSatisfiedLogicalSign = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(_explanationsResourceProvider.GetString("CompressiveResCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.C513_2_7));

			// The header is already in the block when it goes to the note helper. The early return
			// skips the equation and both explanations.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroEffectiveArea(formulasBlock, _explanationsResourceProvider);
			}

			// f_{jd}
			formulasBlock.NewEquation("f_{jd} =", ToStr(ctx.Fjd, ConverterType.Stress), StressUnitStr, isSatisfiedLogicalSign, "\\sigma =", ToStr(ctx.AverageStress, ConverterType.Stress), StressUnitStr);
			// This shows the same "Where" text as a paragraph. The formula lines below use it in
			// lower case as their lead-in.
			formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
			string formula = FormulasBlock.GetNewFormula("f_{jd} = \\alpha_{cc} \\beta_j k_j \\frac{f_{ck}}{\\gamma_c}", _explanationsResourceProvider.GetString("Where").ToLower());
			string alpha_cc = FormulasBlock.GetNewExplanation("\\alpha_{cc} = ", ToStr(ctx.AlphaCC, ConverterType.Coefficient), null, _explanationsResourceProvider.GetString("Alpha_cc_EN"));
			string beta_j = FormulasBlock.GetNewExplanation("\\beta_j = ", ToStr(ctx.Betaj, ConverterType.Coefficient), null, _explanationsResourceProvider.GetString("Beta_j_EN"));
			string k_j = FormulasBlock.GetNewExplanation("k_j = ", ToStr(ctx.Kj, ConverterType.Coefficient), null, _explanationsResourceProvider.GetString("Kj_EN"));
			string fck = FormulasBlock.GetNewExplanation("f_{ck} = ", ToStr(ctx.Fck, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("Fck"));
			string gamma_c = FormulasBlock.GetNewExplanation("\\gamma_{c} = ", ToStr(ctx.GammaC, ConverterType.Coefficient), null, _explanationsResourceProvider.GetString("SafetyFactorConcrete"));

			// The nesting puts the f_jd formula inside a list, with each of its five factors as an
			// item of a nested list under it.
			var explanation = _explanationsResourceProvider.GetString("fp") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(alpha_cc + beta_j + k_j + fck + gamma_c)));
			formulasBlock.AddNewExplanation("f_{jd}", null, null, explanation);

			// sigma
			string sigma_formula = FormulasBlock.GetNewFormula("\\sigma = \\frac{N}{A_{eff}}", _explanationsResourceProvider.GetString("Where").ToLower());
			// N and A_eff are shown only as explanation. The sigma value in the equation comes
			// from the stored AverageStress, not from dividing these two.
			string n = FormulasBlock.GetNewExplanation("N = ", ToStr(ctx.Nsd, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("NormalForceOnConcreteBlock"));
			string aEff = FormulasBlock.GetNewExplanation("A_{eff} = ", ToStr(ctx.Aeff, ConverterType.Area), AreaUnitStr, _explanationsResourceProvider.GetString("EffectiveArea"));

			var sigma_explanation = _explanationsResourceProvider.GetString("Sigma") + FormulasBlock.UlWrapper(sigma_formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(n + aEff)));
			formulasBlock.AddNewExplanation("\\sigma", null, null, sigma_explanation);

			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			var ctx = results as ConcreteBlockCheckResData;
			// A null result or a result of another check type throws here, before any report text
			// is built.
			if (ctx == null) throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));

			TexGenerator texGenerator = new TexGenerator();

			// The generator receives one calculation description: the bearing resistance section
			// or the zero-area note.
			texGenerator.AddCalculationDescription(GetConcreteBlockBearingResistanceFormula(ctx));

			return texGenerator.GetHtmlContent();
		}
	}
}
