/*
 * Builds the HTML report blocks for the ASD form of the slip-resistant bolt checks: one method
 * renders the bolt tension check and the other renders the slip check. Each method only formats
 * values that are already computed in BoltCheckResData, using IFormulaStringUtil for units and
 * code references, and does no arithmetic itself. Both methods follow the same sequence on a fresh
 * FormulasBlock: header, main equation with its relation sign, a "where" line, explanation
 * entries, GetExplanations, a blank line, and then the finished string.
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
  public class SlipResistantBoltFormulasASD : ISlipResistantBoltFormulasGeneratorAISC
  {
    public SlipResistantBoltFormulasASD() { }

    /// <summary>
    /// Shows R_n/Ω against the applied tension F_t. UnityCheckTension picks the relation sign: a
    /// unity of 0.8, or exactly 1, prints "&gt;=", while 1.02 prints "&lt;".
    /// </summary>
    public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckTension <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();

      res.NewHeader(Explanations.TensionCheck, S.GetCodeReferenceString("PreBoltShear"));
      // The printed resistance is ctx.BoltTensionResistance as stored, not F_nt·A_b/Ω worked out
      // here, so it only agrees with the listed factors if the check filled them consistently.
      res.NewEquation(@"\frac{R_n}{\Omega} = \frac{F_{nt} \cdot A_b}{\Omega} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
      res.NewPlainHtml(Explanations.Where);
      res.AddNewExplanation(@"F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.Stress), S.StressUnitStr, S.GetExplanationWithCodeReference(Explanations.Fnt_AISC, "NominalTensileStress", Explanations.Table));
      res.AddNewExplanation(@"A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.Area), S.AreaUnitStr, Explanations.AbGross);
      res.AddNewExplanation(@"\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.Coefficient), null, Explanations.OmegaTS);
      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }

    /// <summary>
    /// Shows the slip resistance R_n/Ω against the shear V. UnityCheckShear picks the relation sign
    /// with the same &lt;= 1 rule as the tension check.
    /// </summary>
    public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
    {
      string rel = (ctx.UnityCheckShear <= 1) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
      FormulasBlock res = new FormulasBlock();

      res.NewHeader(Explanations.SlipCheck, S.GetCodeReferenceString("PreBoltShear"));
      res.NewEquation(@"\frac{R_n}{\Omega} = \frac{k_{sc} \space \cdot \space \mu \space \cdot \space D_u \space \cdot \space h_f \space \cdot \space T_b \space \cdot \space n_s}{\Omega} = ", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, rel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
      res.NewPlainHtml(Explanations.Where);
      res.AddNewExplanation(@"\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.Coefficient), null, Explanations.mi);
      res.AddNewExplanation(@"D_u =", S.ToStr(ctx.ConstDu, ConverterType.Coefficient), null, Explanations.Du);
      res.AddNewExplanation(@"h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.Coefficient), null, Explanations.hf);
      res.AddNewExplanation(@"T_b =", S.ToStr(ctx.Tb, ConverterType.Force), S.ForceUnitStr, Explanations.Tb);
      // n_s here and n_b below are always printed as the fixed value 1, not read from ctx.
      res.AddNewExplanation(@"n_s =", S.ToStr(1d, true), null, Explanations.numOfFrictionSurfaces);

      // The k_sc entry carries its own nested definition: the formula text, which has the 1.5
      // factor on F_t in this ASD form, followed by a nested list that defines F_t and n_b. The
      // k_sc value shown is ctx.CoeffKsc.
      string eq = FormulasBlock.GetNewFormula(@"k_{sc} = 1 - \frac{" + S.ToStr(1.5, true) + @"\cdot \space F_t}{D_u \space \cdot \space T_b \space \cdot \space n_b}", Explanations.Where.ToLower());
      string expl1 = FormulasBlock.GetNewExplanation("F_{t} =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr, Explanations.FtASD, null, " ", true);
      string expl2 = FormulasBlock.GetNewExplanation("n_{b} =", S.ToStr(1d, true), null, Explanations.nb, null, " ", true);
      string exp = Explanations.Ksc + FormulasBlock.UlWrapper(eq + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(expl1 + expl2)));
      res.AddNewExplanation(@"k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.Coefficient), null, exp, true);

      // Ω is added after k_sc, so it appears last in the explanation list.
      res.AddNewExplanation(@"\Omega =", S.ToStr(ctx.OmegaSlipRes, ConverterType.Coefficient), null, Explanations.OmegaSlip);
      res.GetExplanations();
      res.NewBlankLine(1);
      return res.GetFormulasBlock();
    }
  }
}
