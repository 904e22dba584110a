/*
 * Writes the ASD form of the concrete block bearing check as one HTML formula block. It has a
 * header with a code reference, the relation between f_{p,max}/Ω_c and the average stress σ, and a
 * where list explaining f_{p,max} through its own nested formula and inputs, followed by Ω_c.
 * Every number is read from the check result and only formatted through S.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public class CrtBlockFormulasASD : ICrtBlockFormulasGeneratorAISC
    {
        public CrtBlockFormulasASD()
        {
        }

        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil S)
        {
            // The sign follows the unity check, not the two printed values: a ratio up to and
            // including 1 prints ">=" (0.8 or 1.0), and anything above prints "<" (1.05).
            string rel = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(@">=") : FormulasBlock.GetHTMLRel(@"<");
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.CompressiveResCheck, S.GetCodeReferenceString("CrtBlock"));
            context.NewEquation(@"\frac{f_{p,max}}{\Omega_c} =", S.ToStr(ctx.CrtBearingStrength, ConverterType.Stress), S.StressUnitStr, rel, @"\sigma =", S.ToStr(ctx.AverageStress, ConverterType.Stress), S.StressUnitStr);
            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            // The factors 0.85 and 1.7 are fixed text, and the f_{p,max} value printed for this
            // formula is ctx.FckExt, so nothing is recomputed from f_c', A_1 and A_2 here.
            string innerFp =
                FormulasBlock.GetNewFormula(@"f_{p,max} = " + S.ToStr(0.85, true) + @" \cdot f_c' \cdot \sqrt{\frac{A_2}{A_1}} \le" + S.ToStr(1.7, true) + @"\cdot f_c'", Explanations.Where.ToLower()) +
                FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
                FormulasBlock.GetNewExplanation(@"f_c'=", S.ToStr(ctx.Fck, ConverterType.Stress), S.StressUnitStr, Explanations.fc) +
                FormulasBlock.GetNewExplanation(@"A_1=", S.ToStr(ctx.Aeff, ConverterType.Area), S.AreaUnitStr, Explanations.A1) +
                FormulasBlock.GetNewExplanation(@"A_2=", S.ToStr(ctx.Aeff2, ConverterType.Area), S.AreaUnitStr, Explanations.A2)));
            string innerExplFp = Explanations.fp + FormulasBlock.UlWrapper(innerFp);
            context.AddNewExplanation(@"f_{p,max} = ", S.ToStr(ctx.FckExt, ConverterType.Stress), S.StressUnitStr, innerExplFp, true);
            context.AddNewExplanation(@"\Omega_c =", S.ToStr(ctx.OmegaCrt, ConverterType.Factor), null, Explanations.OmegaC);

            context.GetExplanations();
            context.NewBlankLine(1);
            return context.GetFormulasBlock();
        }
    }
}
