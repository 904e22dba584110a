/*
 * Builds the LRFD report block for the compressive resistance check of a concrete block. The block
 * has a header with a code reference, then the design bearing strength compared against the
 * average stress, then a "where" list. In that list the f_p,max entry carries its own nested
 * formula and inputs. Every number comes already computed from ConcreteBlockCheckResData, and the
 * method only formats these values through the IFormulaStringUtil helper and the localized
 * explanation texts.
 */
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Concrete block formulas for LRFD
    /// </summary>
    public class ConcreteBlockFormulasLRFD : IConcreteBlockFormulasGeneratorAISC
    {
        private IExplanationsResourceProvider explanationsResourceProvider;

        /// <inheritdoc cref="IConcreteBlockFormulasGeneratorAISC"/>
        public ConcreteBlockFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <inheritdoc/>
        public string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx, IFormulaStringUtil S)
        {
            // A unity check up to and including 1 prints ">=", meaning the strength covers the
            // stress, and anything above 1 prints "<". For example, 0.95 gives ">=" and 1.02 gives
            // "<".
            string comparison = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fg = new FormulasBlock();
            fg.NewHeader(explanationsResourceProvider.GetString("CompressiveResCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC_ConcreteBlock_Resistance));

            // The header is already in the block at this point. So when the result has zero-stress
            // areas, the returned HTML is that header plus the note that the check was not
            // performed, with no equations.
            if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
                return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(fg, explanationsResourceProvider);

            fg.NewEquation(@"\phi_c f_{p,max} =",
                S.ToStr(ctx.CrtBearingStrength, ConverterType.Stress), S.StressUnitStr,
                comparison,
                @"\sigma =",
                S.ToStr(ctx.AverageStress, ConverterType.Stress), S.StressUnitStr);

            fg.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");            
            
            // The f_p,max formula and its f_c', A_1 and A_2 inputs are built as separate HTML
            // fragments. They are then nested into one list inside the f_p,max explanation, so
            // they appear indented under that entry rather than as top-level explanations.
            var fpmaxEquation = FormulasBlock.GetNewFormula(@"f_{p,max} = " + S.ToStr(0.85, true) + @" \cdot f_c' \cdot \sqrt{\frac{A_2}{A_1}} \le" + S.ToStr(1.7, true) + @"\cdot f_c'",
                            explanationsResourceProvider.GetString("Where").ToLower());
            var fpmaxEquation_fcExplanation = FormulasBlock.GetNewExplanation(@"f_c'=", S.ToStr(ctx.Fck, ConverterType.Stress), S.StressUnitStr, 
                explanationsResourceProvider.GetString("fc"), null, " ", true);
            var fpmaxEquation_a1Explanation = FormulasBlock.GetNewExplanation(@"A_1=", S.ToStr(ctx.Aeff, ConverterType.BoltLength), S.AreaUnitStr, 
                explanationsResourceProvider.GetString("A1"), null, " ", true);
            var fpmaxEquation_a2Explanation = FormulasBlock.GetNewExplanation(@"A_2=", S.ToStr(ctx.Aeff2, ConverterType.BoltLength), S.AreaUnitStr, 
                explanationsResourceProvider.GetString("A2"), null, " ", true);

            string expFpmax = explanationsResourceProvider.GetString("fp") + FormulasBlock.UlWrapper(fpmaxEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
                fpmaxEquation_fcExplanation + fpmaxEquation_a1Explanation + fpmaxEquation_a2Explanation)));

            // The value printed for f_p,max is taken directly from FckExt. The nested formula with
            // Fck, Aeff and Aeff2 is shown as text only and is not evaluated here.
            fg.AddNewExplanation("f_{p,max} = ", S.ToStr(ctx.FckExt, ConverterType.Stress), S.StressUnitStr, expFpmax, true, true);
            fg.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiCrt, ConverterType.Factor), null, explanationsResourceProvider.GetString("PhiC"));

            // Called only after the last AddNewExplanation, so both the plain and the nested
            // explanations above are in place before the blank line and the returned block.
            fg.GetExplanations();
            fg.NewBlankLine();

            return fg.GetFormulasBlock();
        }
    }
}
