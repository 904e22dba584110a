/*
 * Builds the report text for a weld check under IS. GetFormulas accepts only weld check results.
 * Butt welds end early with a fixed informational block and no calculation. For other welds it
 * optionally adds a fire-design note, then the equivalent-stress resistance check, then a
 * detailing message when detailing failed. The resistance builder shows stored stresses and
 * strengths, explains the design strength through a nested list, and appends the shared stress
 * explanations from CommonFormulas.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using static PrideZa.SteelCommon.Translations.CodeReferences.IS;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Formulas.IS
{
    /// <summary>
    /// Weld formulas
    /// </summary>
    public class WeldFormulasIS : FormulasGenerator
    {
        /// <summary>
        /// Provider of explanations
        /// </summary>
        private IExplanationsResourceProvider exp;

        /// <summary>
        /// Constructor with explanations
        /// </summary>
        /// <param name="explanationsResourceProvider"> Provider of explanations</param>
        public WeldFormulasIS(IExplanationsResourceProvider explanationsResourceProvider)
        {
            // The provider is stored as given and passed on to the shared CommonFormulas helpers
            // and the detailing factory.
            exp = explanationsResourceProvider;
        }

        /// <summary>
        /// Create the formulas
        /// </summary>
        /// <param name="results">Connection check results</param>
        /// <returns>Description of calculation for Weld</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any other result type or null fails the cast and raises an ArgumentException naming
            // the parameter.
            WeldCheckResData ctx = results as WeldCheckResData;
            if (ctx == null)
            {
                throw new ArgumentException("Expected WeldCheckResData", nameof(results));
            }

            TexGenerator generator = new TexGenerator();

            // The two butt-weld cases are checked in this order and each returns at once. If both
            // flags are set, only the "may fail" text appears, and neither case gets a fire note,
            // resistance check or detailing message.
            if (ctx.IsButtWeldThatMayFail)
            {
                generator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(this.exp));
                return generator.GetHtmlContent();
            }

            if (ctx.IsButtWeld)
            {
                generator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(this.exp));
                return generator.GetHtmlContent();
            }            

            // The fire note is added before the resistance formula, so it precedes the calculation
            // it qualifies.
            if (ctx.FireDesign)
            {
                generator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForWelds(ctx, this, this.exp));
            }

            generator.AddCalculationDescription(this.GetWeldResistanceFormula(ctx));

            // A message is added only when the status is not OK and weld detailing data exists.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksWeld != null)
            {
                generator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), this.exp));
            }

            return generator.GetHtmlContent();
        }

        /// <summary>
        /// Get the weld resistance formula.
        /// </summary>
        /// <param name="ctx"> Weld check data.</param>
        /// <returns> Calculus formula description.</returns>
        private string GetWeldResistanceFormula(WeldCheckResData ctx)
        {
            // Stress is compared with strength, so a unity check up to 1 prints "≤" and a higher
            // one prints ">".
            string comp = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(exp.GetString("WeldCheck"), WeldRes);

            // For example, f_a = 100 MPa and q = 50 MPa give √(10000 + 3·2500) ≈ 132.3 MPa. The
            // printed f_e is the stored Fn, and f_wd is the stored Rnd.
            eq.NewEquation(
                "f_e = \\sqrt{ f_a^2 + 3 \\cdot q^2 } =",
                this.ToStr(ctx.Fn, ConverterType.Stress),    
                this.StressUnitStr,
                comp,
                "f_{wd} =",
                this.ToStr(ctx.Rnd, ConverterType.Stress),
                this.StressUnitStr);

            eq.NewPlainHtml(exp.GetString("Where"), false);
            eq.AddNewExplanation(
                "f_e =",
                this.ToStr(ctx.Fn, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("EqStressWeld"));
            eq.AddNewExplanation(
                "f_a =",
                this.ToStr(ctx.SigmaPerpendicular, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("NormalStressWeld_IS"));
            eq.AddNewExplanation(
                "q =",
                this.ToStr(ctx.Taux, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("ShearStressWeld_IS"));

            // f_wd is explained through a nested list. For example, f_u = 410 MPa and γ_mw = 1.25
            // give 410 / (1.732 · 1.25) ≈ 189.4 MPa.
            string outerList = FormulasBlock.GetNewFormula(
                "f_{wd} = \\dfrac{f_u}{\\sqrt{3} \\cdot \\gamma_{mw}}",
                this.exp.GetString("Where").ToLower());

            string innerListItem1 = FormulasBlock.GetNewExplanation(
                "f_u =",
                this.ToStr(ctx.WeldResistance, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("WeldOrBaseMetalStress_IS"),
                null,
                " ");
            string innerListItem2 = FormulasBlock.GetNewExplanation(
                "\\gamma_{mw} = ",
                this.ToStr(ctx.GammaMw_IS, ConverterType.Ratio),
                null,
                exp.GetString("PartSafetyFactorWelds"),
                null,
                " ");

            eq.AddNewExplanation(
                "f_{wd} =",
                this.ToStr(ctx.Rnd, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("DesignStressFilletWeld") +
                FormulasBlock.UlWrapper(
                    outerList +
                    FormulasBlock.LiWrapper(
                        FormulasBlock.UlWrapper(
                            innerListItem1 +
                            innerListItem2))),
                true);

            // The shared stress explanations are appended after f_wd and before GetExplanations,
            // so they belong to this same block.
            CommonFormulas.AddStresses(eq, ctx, this);

            eq.GetExplanations();

            return eq.GetFormulasBlock();
        }
    }
}
