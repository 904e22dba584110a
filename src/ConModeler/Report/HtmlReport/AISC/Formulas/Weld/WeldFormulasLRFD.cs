/*
 * Builds the HTML report blocks for the LRFD weld checks: one method covers the weld metal and the
 * other covers the base metal next to it. Each method shows φR_n against the weld force F_n, with
 * a relation sign taken from the matching unity check, and lists the factors that appear in the
 * equation. The FireDesign flag adds the k_{w,θ} factor to both the equation and the explanations.
 * All values are precomputed in WeldCheckResData, and FormulasBlock only arranges them as HTML.
 */
using System;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;


using ConModeler.ConnectionPlugIn;
using static ConModeler.Report.HtmlReport.ReportLocalSettings;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Weld
{
  using PrideZa.ReportTools;
  using PrideZa.ConnectionBasicTypes.Check.Formulas;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Check.Task;

  public class WeldFormulasLRFD : IWeldFormulasGeneratorAISC
  {
    public WeldFormulasLRFD() { }

    /// <summary>
    /// Renders the weld metal check. A UnityCheckWeld of 0.95 prints "&gt;=" and 1.1 prints "&lt;".
    /// </summary>
    public string GetWeldResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckWeld <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();
      res.NewHeader(Explanations.WeldCheck, S.GetCodeReferenceString("Weld"));

      // Under fire design, the equation includes k_{w,θ}. The same flag adds its explanation
      // further down, so the two branches have to stay in step.
      if (ctx.FireDesign)
      {
        res.NewEquation(@"\phi R_n = \phi \cdot F_{nw} \cdot A_{we} \cdot k_{w,\theta}=", S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
      }
      else
      {
        res.NewEquation(@"\phi R_n = \phi \cdot F_{nw} \cdot A_{we} =", S.ToStr(ctx.WeldResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
      }

      res.NewPlainHtml(Explanations.Where);

      // Fnw
      if (ctx.AiscDirectionalStrengthIncrease)
      {
        // With the directional strength increase, F_nw is shown as 0.6·F_EXX·(1 + 0.5·sin^1.5 θ),
        // with θ listed. For example, θ = 90° gives sin θ = 1 and a factor of 1.5, while θ = 0°
        // gives 1. The value printed is ctx.FnWeld.
        string eq = FormulasBlock.GetNewFormula(@"F_{nw} = " + S.ToStr(0.6, true) + @" \cdot F_{EXX} \cdot (1 +" + S.ToStr(0.5, true) + @" \cdot sin^{" + S.ToStr(1.5, true) + "} \\theta)", Explanations.Where.ToLower());
        string expl1 = FormulasBlock.GetNewExplanation(@"F_{EXX} =", S.ToStr(ctx.Fexx, ConverterType.Stress), S.StressUnitStr, Explanations.Fexx, null, " ", true);
        string expl2 = FormulasBlock.GetNewExplanation(@"\theta =", S.ToStr(ctx.ThetaWeld, ConverterType.Angle), S.AngleUnitStr, Explanations.thetaWeld_FromLongAxis, null, "", true);
        string exp = Explanations.Fnw + FormulasBlock.UlWrapper(eq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl1 + expl2)));
        res.AddNewExplanation(@"F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, exp, true);
      }
      else
      {
        // Without the increase, the plain 0.6·F_EXX form is shown.
        string eq = FormulasBlock.GetNewFormula(@"F_{nw} = " + S.ToStr(0.6, true) + @" \cdot F_{EXX}", Explanations.Where.ToLower());
        string expl1 = FormulasBlock.GetNewExplanation(@"F_{EXX} =", S.ToStr(ctx.Fexx, ConverterType.Stress), S.StressUnitStr, Explanations.Fexx, null, " ", true);
        // The HssWelds note has no value, so it is wrapped as a bare list item in the slot θ uses
        // in the other branch.
        string expl2 = FormulasBlock.LiWrapper(Explanations.HssWelds);
        string exp = Explanations.Fnw + FormulasBlock.UlWrapper(eq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl1 + expl2)));
        res.AddNewExplanation(@"F_{nw} =", S.ToStr(ctx.FnWeld, ConverterType.Stress), S.StressUnitStr, exp, true);
      }

      res.AddNewExplanation(@"A_{we} =", S.ToStr(ctx.WeldElemArea, ConverterType.Area), S.AreaUnitStr, Explanations.Awe);
      res.AddNewExplanation(@"\phi =", S.ToStr(ctx.PhiW, true), null, Explanations.phiWresFactor);

      // stresses                 
      if (ctx.FireDesign)
      {
        // The fire reduction factor takes its label from CheckResultDetails, not Explanations.
        res.AddNewExplanation(@"k_{w,\theta} =", S.ToStr(ctx.kwTheta, ConverterType.Coefficient), null, CheckResultDetails.kwTheta); ;
      }

      // The shared stress helper receives res before GetExplanations runs, so whatever it adds
      // goes into the same block ahead of the final rendering.
      PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.AddStresses(res, ctx, S);

      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }

    /// <summary>
    /// Renders the base metal check. The sign comes from UnityCheckBaseMetal, and the fire design
    /// handling matches the weld method, but no stress lines are added here.
    /// </summary>
    public string GetBaseMetalResistanceFormula(WeldCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckBaseMetal <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();

      res.NewHeader(Explanations.BaseMetalCheck, S.GetCodeReferenceString("WeldBaseMetal"));
      if (ctx.FireDesign)
      {
        res.NewEquation(@"\phi R_n = \phi \cdot F_{nBM} \cdot A_{BM} \cdot k_{w,\theta}=", S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
      }
      else
      {
        res.NewEquation(@"\phi R_n = \phi \cdot F_{nBM} \cdot A_{BM} =", S.ToStr(ctx.BaseMetalResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_n =", S.ToStr(ctx.Fn, ConverterType.Force), S.ForceUnitStr);
      }

      res.NewPlainHtml(Explanations.Where);

      // Fnbm      
      string eq = FormulasBlock.GetNewFormula(@"F_{nBM} = " + S.ToStr(0.6, true) + @" \cdot F_u", Explanations.Where.ToLower());
      // F_nBM is defined as 0.6·F_u with F_u listed beneath it. The printed F_nBM is ctx.Fnbm.
      string expl1 = FormulasBlock.GetNewExplanation(@"F_u =", S.ToStr(ctx.FuBaseMetal, ConverterType.Stress), S.StressUnitStr, Explanations.Fup_AM, null, " ", true);
      string exp = Explanations.Fnbm + FormulasBlock.UlWrapper(eq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl1)));
      res.AddNewExplanation(@"F_{nBM} =", S.ToStr(ctx.Fnbm, ConverterType.Stress), S.StressUnitStr, exp, true);

      // Abm      
      string eq2 = FormulasBlock.GetNewFormula(@"A_{BM} = A_{we} \cdot \sqrt{2}", Explanations.Where.ToLower());
      // A_BM is shown as A_we·√2. For example, A_we = 100 mm² gives about 141.4 mm². The value
      // printed is ctx.Abm, and A_we here comes from ctx.Awe.
      string expl2 = FormulasBlock.GetNewExplanation(@"A_{we} =", S.ToStr(ctx.Awe, ConverterType.Area), S.AreaUnitStr, Explanations.Awe, null, " ", true);
      string exp2 = Explanations.Abm + FormulasBlock.UlWrapper(eq2 + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl2)));
      res.AddNewExplanation(@"A_{BM} =", S.ToStr(ctx.Abm, ConverterType.Area), S.AreaUnitStr, exp2, true);

      res.AddNewExplanation(@"\phi =", S.ToStr(ctx.PhiW, true), null, Explanations.phiWresFactor);

      // k_{w,θ} is listed only under fire design, matching the equation branch above.
      if (ctx.FireDesign)
      {
        res.AddNewExplanation(@"k_{w,\theta} =", S.ToStr(ctx.kwTheta, ConverterType.Coefficient), null, CheckResultDetails.kwTheta); ;
      }

      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }
  }
}
