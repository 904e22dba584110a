/*
 * Writes the LRFD form of the concrete block bearing check as one HTML formula block. It has a
 * header with a code reference, φ_c f_{p,max} set against the average stress σ, and a where list
 * giving f_{p,max} with its nested formula and inputs, followed by φ_c from PhiCrt. It has the
 * same layout as the ASD generator apart from the factor.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.ConcreteBlock
{
    public class CrtBlockFormulasLRFD : ICrtBlockFormulasGeneratorAISC
    {
        public CrtBlockFormulasLRFD()
        {
        }

        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil S)
        {
            // A unity check of 1 or less prints ">=" (0.95 shows the resistance as at least σ),
            // and above 1 prints "<" (1.2).
            string rel = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(@">=") : FormulasBlock.GetHTMLRel(@"<");
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.CompressiveResCheck, S.GetCodeReferenceString("CrtBlock"));
            context.NewEquation(@"\phi_c f_{p,max} =", S.ToStr(ctx.CrtBearingStrength, ConverterType.Stress), S.StressUnitStr, rel, @"\sigma =", S.ToStr(ctx.AverageStress, ConverterType.Stress), S.StressUnitStr);
            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            string innerFp=
                FormulasBlock.GetNewFormula(@"f_{p,max} = " + S.ToStr(0.85, true) + @" \cdot f_c' \cdot \sqrt{\frac{A_2}{A_1}} \le" + S.ToStr(1.7, true) + @"\cdot f_c'", Explanations.Where.ToLower())+
                FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
                FormulasBlock.GetNewExplanation(@"f_c'=", S.ToStr(ctx.Fck, ConverterType.Stress), S.StressUnitStr, Explanations.fc)+
                FormulasBlock.GetNewExplanation(@"A_1=", S.ToStr(ctx.Aeff, ConverterType.Area), S.AreaUnitStr, Explanations.A1)+
                FormulasBlock.GetNewExplanation(@"A_2=", S.ToStr(ctx.Aeff2, ConverterType.Area), S.AreaUnitStr, Explanations.A2)));
            string innerExplFp = Explanations.fp + FormulasBlock.UlWrapper(innerFp);
            // The printed f_{p,max} is the stored ctx.FckExt; the nested formula built above only
            // displays its inputs beside it.
            context.AddNewExplanation(@"f_{p,max} = ", S.ToStr(ctx.FckExt, ConverterType.Stress), S.StressUnitStr, innerExplFp, true);

            context.AddNewExplanation(@"\phi_c =", S.ToStr(ctx.PhiCrt, ConverterType.Factor), null, Explanations.PhiC);
            
            // Runs after every explanation is added and before GetFormulasBlock; its return value
            // is not used.
            context.GetExplanations();
            context.NewBlankLine(1);
            
            return context.GetFormulasBlock();
        }
    }
}
