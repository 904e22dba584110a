/*
 * Writes the ASD formula block for the concrete block compressive check: the allowable bearing
 * strength f_{p,max}/Ω_c against the average stress, followed by explanations of each symbol. All
 * numbers come precomputed from ConcreteBlockCheckResData, and the method only formats and
 * arranges them. When the block has zero-stress areas it returns a note instead of the equation.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class ConcreteBlockFormulasASD : IConcreteBlockFormulasGeneratorAISC
    {
        private IExplanationsResourceProvider _explanationsResourceProvider;

        public ConcreteBlockFormulasASD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            _explanationsResourceProvider = explanationsResourceProvider;
        }

        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil S)
        {
            // The pass sign comes from ctx.UnityCheckStress: 0.7, or exactly 1.0, shows ">=",
            // while 1.1 shows "<".
            string rel = ctx.UnityCheckStress <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(_explanationsResourceProvider.GetString("CompressiveResCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Concrete_block_compr));

            // The header is already in the block, so the zero-stress note is built on top of it,
            // and the equation and explanations are skipped entirely.
            if (FormulaHelpers.CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
            {
                return FormulaHelpers.CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(formulasBlock, _explanationsResourceProvider);
            }

            formulasBlock.NewEquation(
                "\\frac{f_{p,max}}{\\Omega_c} =", 
                S.ToStr(ctx.CrtBearingStrength), 
                S.StressUnitStr,
                rel,
                "\\sigma =",
                S.ToStr(ctx.AverageStress),
                S.StressUnitStr);

            formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));


            // Symbolic f_{p,max} formula only. The f_c', A_1 and A_2 rows beneath it list the
            // inputs, but the f_{p,max} value printed is ctx.FckExt, not computed here.
            string fpEquationStr = FormulasBlock.GetNewFormula("f_{p,max} = " + S.ToStr(0.85, true) + " \\cdot f_c' \\cdot \\sqrt{\\frac{A_2}{A_1}} \\le" + S.ToStr(1.7, true) + "\\cdot f_c'", _explanationsResourceProvider.GetString("Where").ToLower());
            string fckExplanationStr = FormulasBlock.GetNewExplanation("f_c'=", S.ToStr(ctx.Fck), S.StressUnitStr, _explanationsResourceProvider.GetString("fc"));
            string aeffExplanationStr = FormulasBlock.GetNewExplanation("A_1=", S.ToStr(ctx.Aeff), S.AreaUnitStr, _explanationsResourceProvider.GetString("A1"));
            string aeff2ExplanationStr = FormulasBlock.GetNewExplanation("A_2=", S.ToStr(ctx.Aeff2), S.AreaUnitStr, _explanationsResourceProvider.GetString("A2"));

            // Nested layout: the fp text, then a list with the formula and an inner list of the
            // f_c', A_1 and A_2 rows.
            string fpExplanation = _explanationsResourceProvider.GetString("fp") + FormulasBlock.UlWrapper(fpEquationStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fckExplanationStr + aeffExplanationStr + aeff2ExplanationStr)));

            formulasBlock.AddNewExplanation("f_{p,max} = ", S.ToStr(ctx.FckExt), S.StressUnitStr, fpExplanation, true);
            formulasBlock.AddNewExplanation("\\Omega_c =", S.ToStr(ctx.OmegaCrt), null, _explanationsResourceProvider.GetString("OmegaC"));
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }
    }
}
