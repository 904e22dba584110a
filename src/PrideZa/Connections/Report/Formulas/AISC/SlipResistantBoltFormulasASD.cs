/*
 * Builds the report text for the ASD form of two slip-resistant bolt checks: bolt tension and
 * slip. SlipResistantBoltFormulasAISC creates this class when the steel edition is ASD and calls
 * both methods, passing itself as S. S supplies number formatting, unit labels and code
 * references. Neither method computes anything. Each takes the resistances, forces, factors and
 * unity checks already stored in BoltCheckResData and lays them out in a fresh FormulasBlock: a
 * header, a main equation, symbol explanations and a blank line. It then returns the block's
 * markup.
 */
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Static;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Class for generating formulas for slip-resistant bolts in AISC 360 ASD
    /// </summary>
    public class SlipResistantBoltFormulasASD : ISlipResistantBoltFormulasGeneratorAISC
    {
        /// <summary>
        /// Source of the localized headings and symbol descriptions; every text in both methods is
        /// looked up by key through it.
        /// </summary>
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Constructor of SlipResistantBoltFormulasASD class
        /// </summary>
        /// <param name="explanationsResourceProvider"></param>
        public SlipResistantBoltFormulasASD(IExplanationsResourceProvider explanationsResourceProvider) 
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <summary>
        /// Gets formula for bolt tensile resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <param name="S">IFormulaStringUtil</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetBoltTensileResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The relation sign compares resistance with force. A unity check of 1 or less prints
            // greater-or-equal and anything above prints less-than. For example, 0.8 shows R_n/Ω ≥
            // F_t and 1.2 shows <, while exactly 1.0 still counts as passing.
            string rel = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_AIj8_XX_TensionCheck_Brief));
            formulas.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\cdot A_b}{\\Omega} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");

            // The F_nt description is extended with a code reference to the nominal-stress table,
            // unlike the other rows, which use plain resource text.
            formulas.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.StressFormat), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_TableJ32_XX_Fnt_AllowableStrengthOfTensionAndShear)), false, true);
            formulas.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaFormat), S.AreaUnitStr, explanationsResourceProvider.GetString("AbGross"), false, true);
            formulas.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("OmegaTS"), false, true);
            // Called once, after the last AddNewExplanation. New symbol rows belong before this
            // call, which is the order every method in these generators keeps.
            formulas.GetExplanations();

            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Gets formula for bolt slip resistance
        /// </summary>
        /// <param name="ctx">  Data context</param>
        /// <param name="S">IFormulaStringUtil</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetBoltShearResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string rel = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("SlipCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_AIj8_XX_TensionCheck_Brief));
            formulas.NewEquation("\\frac{R_n}{\\Omega} = \\frac{k_{sc} \\space \\cdot \\space \\mu \\space \\cdot \\space D_u \\space \\cdot \\space h_f \\space \\cdot \\space T_b \\space \\cdot \\space n_s}{\\Omega} = ", S.ToStr(ctx.BoltShearResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");

            // Ratios such as μ, D_u and h_f use the same number format as the safety factor and
            // carry no unit, so the unit argument is null.
            formulas.AddNewExplanation("\\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("mi"), false, true);
            formulas.AddNewExplanation("D_u =", S.ToStr(ctx.ConstDu, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Du"), false, true);
            formulas.AddNewExplanation("h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("hf"), false, true);
            formulas.AddNewExplanation("T_b =", S.ToStr(ctx.Tb, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("Tb"), false, true);
            // The number of slip planes is printed as the constant 1 rather than read from the
            // result data; n_b in the k_sc definition below is printed the same way.
            formulas.AddNewExplanation("n_s =", S.ToStr(1, true), null, explanationsResourceProvider.GetString("numOfFrictionSurfaces"), false, true);

            // The k_sc definition is built as a separate formula. The ASD form multiplies F_t by
            // 1.5 in the numerator, which the LRFD generator leaves out. The lowercased Where text
            // runs on into the list of its arguments.
            string ulEquation = FormulasBlock.GetNewFormula("k_{sc} = 1 - \\frac{" + S.ToStr(1.5, true) + "\\cdot \\space F_t}{D_u \\space \\cdot \\space T_b \\space \\cdot \\space n_b}", explanationsResourceProvider.GetString("Where").ToLower());
            string ul1argument = FormulasBlock.GetNewExplanation("F_{t} =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("FtASD"), null);
            string ul2argument = FormulasBlock.GetNewExplanation("n_{b} =", S.ToStr(1, true), null, explanationsResourceProvider.GetString("nb"), null);

            // The k_sc description is composite markup: the resource text, then a nested list
            // holding the k_sc formula and, one level deeper, the F_t and n_b definitions.
            string Ksc = explanationsResourceProvider.GetString("Ksc") + FormulasBlock.UlWrapper(ulEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ul1argument + ul2argument)));

            // Passes true as the fifth argument, unlike the plain rows, for the description that
            // already contains list markup. The value shown is the stored ctx.CoeffKsc, not
            // recomputed from the formula text.
            formulas.AddNewExplanation("k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.OmegaTS_PhiTS_Format), null, Ksc, true, true);
            formulas.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaSlipRes, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("OmegaSlip"), false, true);

            formulas.GetExplanations();

            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
    }
}
