/*
 * Builds the HTML report blocks for the ASD weld check of one weld result: one block for the weld
 * metal and one for the base metal next to it. Each public method fills a new FormulasBlock in a
 * fixed order and returns the finished HTML string. That order is a header, the main equation
 * comparing allowable strength with the applied force, a "where" list defining each symbol, the
 * collected explanations and a blank line. All numbers come already computed on WeldCheckResData
 * and are formatted through the supplied IFormulaStringUtil. No state is kept between calls.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using System;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
	public class WeldFormulasASD : IWeldFormulasGeneratorAISC
	{
		public WeldFormulasASD()
		{
		}

		public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
		{
			// The relation sign shows whether capacity meets demand: a unity check of 0.8 prints
			// ">=", 1.05 prints "<", and exactly 1 counts as passing.
			string rel = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();

			formulasBlock.NewHeader(Explanations.WeldCheck, S.GetCodeReferenceString("Weld"));

			// Fire design only adds the k_{w,θ} term to the equation text; the printed result is
			// ctx.WeldResistance in both branches.
			if (ctx.FireDesign)
			{
				formulasBlock.NewEquation(@"\frac{R_n}{\Omega} = \frac{F_{nw} \cdot A_{we}}{\Omega} \cdot k_{w,\theta}=",
					S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
			}
			else
			{
				formulasBlock.NewEquation(@"\frac{R_n}{\Omega} = \frac{F_{nw} \cdot A_{we}}{\Omega} =",
				S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
			}
			
			formulasBlock.NewPlainHtml(Explanations.Where, false, EquationPart.PlainText, "span");

			// With the directional increase, F_nw is shown with the angle term and θ is defined.
			// For example, θ = 90° gives 1 + 0.5·1^1.5 = 1.5 times 0.6·F_EXX. Otherwise the plain
			// 0.6·F_EXX form is shown with the HSS weld note.
			if (ctx.AiscDirectionalStrengthIncrease)
			{
				var expl_1 = FormulasBlock.GetNewFormula("F_{nw} = " + S.ToStr(0.6, true) + @" \cdot F_{EXX} \cdot (1 +" + S.ToStr(0.5, true) + " \\cdot sin^{" + S.ToStr(1.5, true) + "} \\theta)", Explanations.Where.ToLower());
				var expl_2 = FormulasBlock.GetNewExplanation("F_{EXX} =", S.ToStr(ctx.Fexx, ConverterType.Stress), S.StressUnitStr, Explanations.Fexx, null, " ", true);
				var expl_3 = FormulasBlock.GetNewExplanation("\\theta =", S.ToStr(ctx.ThetaWeld, ConverterType.Angle), S.AngleUnitStr, Explanations.thetaWeld_FromLongAxis, null, "", true);
				// Nesting gives the F_nw description, then a list holding the defining formula,
				// then a nested item listing the definitions of its inputs.
				var expl = Explanations.Fnw + FormulasBlock.UlWrapper(expl_1 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl_2 + expl_3)));
				formulasBlock.AddNewExplanation("F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, expl, true, true);
			}
			else
			{
				var expl_1 = FormulasBlock.GetNewFormula("F_{nw} = " + S.ToStr(0.6, true) + " \\cdot F_{EXX}", Explanations.Where.ToLower());
				var expl_2 = FormulasBlock.GetNewExplanation("F_{EXX} =", S.ToStr(ctx.Fexx, ConverterType.Stress), S.StressUnitStr, Explanations.Fexx, null, " ", true);
				var expl_3 = FormulasBlock.LiWrapper(Explanations.HssWelds);
				var expl = Explanations.Fnw + FormulasBlock.UlWrapper(expl_1 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl_2 + expl_3)));
				formulasBlock.AddNewExplanation("F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, expl, true, true);
			}

			formulasBlock.AddNewExplanation("A_{we} =", S.ToStr(ctx.WeldElemArea, ConverterType.Area), S.AreaUnitStr, Explanations.Awe, false, true);
			// Ω is printed as a bare number with no unit.
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaW, true), null, Explanations.OmegaW, false, true);

			if (ctx.FireDesign)
			{
				formulasBlock.AddNewExplanation("k_{w,\\theta} =", S.ToStr(ctx.kwTheta, ConverterType.Factor), null, CheckResultDetails.kwTheta, false, true);
			}

			// The shared stress entries are added after the symbol definitions and before the
			// explanations are collected.
			PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.AddStresses(formulasBlock, ctx, S);


			// All explanation entries must be added before this call. The blank line then
			// separates this block from the next one in the report.
			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine(1);

			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Mirrors the weld check for the base metal. It uses UnityCheckBaseMetal for the relation,
		/// F_nBM = 0.6·F_u and A_BM = A_we·√2, and has no directional increase or stress listing.
		/// </summary>
		public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
		{
			string rel = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock formulasBlock = new FormulasBlock();

			formulasBlock.NewHeader(Explanations.BaseMetalCheck, S.GetCodeReferenceString("WeldBaseMetal"));

			if (ctx.FireDesign)
			{
				formulasBlock.NewEquation(
					@"\frac{R_n}{\Omega} = \frac{F_{nBM} \cdot A_{BM}}{\Omega} \cdot k_{w,\theta}=",
					S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr,
					rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
			}
			else
			{
				formulasBlock.NewEquation(
					@"\frac{R_n}{\Omega} = \frac{F_{nBM} \cdot A_{BM}}{\Omega} =",
					S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr,
					rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
			}

			formulasBlock.NewPlainHtml(Explanations.Where, false, EquationPart.PlainText, "span");

			// The doubled braces keep F_{nBM} as literal LaTeX in string.Format, leaving {0} as
			// the only placeholder.
			var expl_erp = FormulasBlock.GetNewFormula(string.Format("F_{{nBM}} = {0} \\cdot F_u", S.ToStr(0.6, true)), Explanations.Where.ToLower());
			var expl_erp2 = FormulasBlock.GetNewExplanation("F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType.Stress), S.StressUnitStr, Explanations.Fup_AM, null, " ", true);
			var expl4 = Explanations.Fnbm + FormulasBlock.UlWrapper(expl_erp +
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl_erp2)));

			formulasBlock.AddNewExplanation("F_{nBM} =", S.ToStr(ctx.Fnbm, ConverterType.Stress), S.StressUnitStr, expl4, true, true);


			// The √2 factor is only shown as text; for example, A_we = 100 mm² would pair with a
			// displayed A_BM of about 141.4 mm² from ctx.Abm.
			var expl_erp3 = FormulasBlock.GetNewFormula(@"A_{BM} = A_{we} \cdot \sqrt{2}", Explanations.Where.ToLower());
			var expl_erp4 = FormulasBlock.GetNewExplanation("A_{we} =", S.ToStr(ctx.Awe, ConverterType.Area), S.AreaUnitStr, Explanations.Awe, null, " ", true);
			var expl5 = Explanations.Abm + FormulasBlock.UlWrapper(expl_erp3 +
				FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl_erp4)));

			formulasBlock.AddNewExplanation("A_{BM} =", S.ToStr(ctx.Abm, ConverterType.Area), S.AreaUnitStr, expl5, true, true);

			// This uses the same OmegaW value as the weld check but with a different description
			// text.
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaW, true), null, Explanations.omegaWresFactor, false, true);

			if (ctx.FireDesign)
			{
				formulasBlock.AddNewExplanation("k_{w,\\theta} =", S.ToStr(ctx.kwTheta, ConverterType.Factor), null, CheckResultDetails.kwTheta, false, true);
			}

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}
	}
}
