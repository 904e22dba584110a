/*
 * Builds the HTML report blocks for the LRFD form of the slip-resistant bolt checks, using φR_n in
 * place of R_n/Ω. The tension method and the slip method each fill a fresh FormulasBlock in a
 * fixed order (header, equation, "where" line, explanations, GetExplanations, blank line) and
 * return its string. Every number comes precomputed from BoltCheckResData and is only formatted
 * through IFormulaStringUtil. The k_sc definition printed here has no 1.5 factor on F_t.
 */
using System;
using ConModeler.Properties;
using ConModeler.Report.HtmlReport.Resources;


using ConModeler.ConnectionPlugIn;

using static ConModeler.Report.HtmlReport.ReportLocalSettings;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.SlipResistantBolt
{
  using PrideZa.ReportTools;
  using PrideZa.ConnectionBasicTypes.Check.Formulas;
  using SyneLin.Connections.Data;
  public class SlipResistantBoltFormulasLRFD : ISlipResistantBoltFormulasGeneratorAISC
  {
    public SlipResistantBoltFormulasLRFD() { }

    /// <summary>
    /// Shows φR_n against the applied tension F_t. The sign is "&gt;=" when UnityCheckTension is at
    /// most 1, so 1.0 passes and 1.01 prints "&lt;".
    /// </summary>
    public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckTension <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();

      res.NewHeader(Explanations.TensionCheck, S.GetCodeReferenceString("PreBoltTension"));
      res.NewEquation(@"\phi R_n = \phi \cdot F_{nt} \cdot A_b =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
      res.NewPlainHtml(Explanations.Where);
      res.AddNewExplanation(@"F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, S.GetExplanationWithCodeReference(Explanations.Fnt_AISC, "NominalTensileStress", Explanations.Table));
      res.AddNewExplanation(@"A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
      // For the tension check, φ is taken from ctx.PhiBoltTensionShear.
      res.AddNewExplanation(@"\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.Coefficient), null, Explanations.PhiTS);
      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }

    /// <summary>
    /// Shows the slip resistance against the shear V. The relation sign follows UnityCheckShear
    /// with the same &lt;= 1 rule.
    /// </summary>
    public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckShear <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();

      res.NewHeader(Explanations.SlipCheck, S.GetCodeReferenceString("PreBoltShear"));
      res.NewEquation(@"\phi R_n = \phi \cdot k_{sc} \cdot \mu \cdot D_u \cdot h_f \cdot T_b \cdot n_s = ", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, rel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
      res.NewPlainHtml(Explanations.Where);
      res.AddNewExplanation(@"\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.Coefficient), null, Explanations.mi);
      res.AddNewExplanation(@"D_u =", S.ToStr(ctx.ConstDu, ConverterType.Coefficient), null, Explanations.Du);
      res.AddNewExplanation(@"h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.Coefficient), null, Explanations.hf);
      res.AddNewExplanation(@"T_b =", S.ToStr(ctx.Tb, ConverterType.Force), S.ForceUnitStr, Explanations.Tb);
      // n_s, and n_b further down, are written as a literal "1" through ToString rather than
      // through S's number formatting.
      res.AddNewExplanation(@"n_s =", 1.ToString(), null, Explanations.numOfFrictionSurfaces);

      // The k_sc explanation nests the formula, then a list that defines F_t and n_b. The value
      // shown beside it is ctx.CoeffKsc, not evaluated from these parts.
      string eq = FormulasBlock.GetNewFormula(@"k_{sc} = 1 - \frac{F_t}{D_u \cdot T_b \cdot n_b}", Explanations.Where.ToLower());
      string expl1 = FormulasBlock.GetNewExplanation("F_{t} =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr, Explanations.FtLFRD, null, " ", true);
      string expl2 = FormulasBlock.GetNewExplanation("n_{b} =", 1.ToString(), null, Explanations.nb, null, " ", true);
      string exp = Explanations.Ksc + FormulasBlock.UlWrapper(eq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl1 + expl2)));
      res.AddNewExplanation(@"k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.Coefficient), null, exp, true);
      // For the slip check, φ comes from ctx.BoltSlipRes_Phi and is listed last.
      res.AddNewExplanation(@"\phi =", S.ToStr(ctx.BoltSlipRes_Phi, ConverterType.Coefficient), null, Explanations.PhiSlip);
      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }
  }
}
