/*
 * Builds the report text for the LRFD form of the slip-resistant bolt tension and slip checks.
 * SlipResistantBoltFormulasAISC selects this class when the steel edition is LRFD and passes
 * itself as S for formatting, units and code references. Both methods only format values already
 * stored in BoltCheckResData. They show design strength as φ times nominal strength rather than
 * nominal strength over Ω. Each builds one FormulasBlock in a fixed order: header, equation
 * against the acting force, symbol explanations and a blank line, then returns its markup.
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
    /// Class for generating formulas for slip-resistant bolts in AISC 360 LRFD
    /// </summary>
    public class SlipResistantBoltFormulasLRFD : ISlipResistantBoltFormulasGeneratorAISC
    {
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Constructor of SlipResistantBoltFormulasLRFD class
        /// </summary>
        /// <param name="explanationsResourceProvider"></param>
        public SlipResistantBoltFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider) 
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
            // A unity check up to and including 1 prints greater-or-equal between design strength
            // and force, and above 1 prints less-than. For example, 1.0 still shows ≥ and 1.05
            // shows <.
            string rel = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_AIj8_XX_TensionCheck));
            formulas.NewEquation("\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");

            formulas.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.StressFormat), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_TableJ32_XX_Fnt_AllowableStrengthOfTensionAndShear)), false, true);
            formulas.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.AreaFormat), S.AreaUnitStr, explanationsResourceProvider.GetString("AbGross"), false, true);
            // This φ is the bolt tension/shear resistance factor, a different field from the slip
            // factor ctx.BoltSlipRes_Phi shown in the slip check.
            formulas.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("PhiTS"), false, true);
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
            // φR_n is read from ctx.BoltShearResistance. The equation text only lists the factors,
            // so editing that text does not change the printed value.
            formulas.NewEquation("\\phi R_n = \\phi \\cdot k_{sc} \\cdot \\mu \\cdot D_u \\cdot h_f \\cdot T_b \\cdot n_s = ", S.ToStr(ctx.BoltShearResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");

            formulas.AddNewExplanation("\\mu =", S.ToStr(ctx.SlipResistanceCoeff, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("mi"), false, true);
            formulas.AddNewExplanation("D_u =", S.ToStr(ctx.ConstDu, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Du"), false, true);
            formulas.AddNewExplanation("h_f =", S.ToStr(ctx.FillersFactorHf, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("hf"), false, true);
            formulas.AddNewExplanation("T_b =", S.ToStr(ctx.Tb, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("Tb"), false, true);
            // n_s here and n_b below are printed as the constant 1 via 1.ToString(), which
            // bypasses the S number formatting the other rows use.
            formulas.AddNewExplanation("n_s =", 1.ToString(), null, explanationsResourceProvider.GetString("numOfFrictionSurfaces"), false, true);

            // The LRFD k_sc has no 1.5 factor on F_t, unlike the ASD generator. The lowercased
            // Where text runs into the argument list that follows.
            string ulEquation = FormulasBlock.GetNewFormula("k_{sc} = 1 - \\frac{F_t}{D_u \\cdot T_b \\cdot n_b}", explanationsResourceProvider.GetString("Where").ToLower());
            string ul1argument = FormulasBlock.GetNewExplanation("F_{t} =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("FtLFRD"), null);
            string ul2argument = FormulasBlock.GetNewExplanation("n_{b} =", 1.ToString(), null, explanationsResourceProvider.GetString("nb"), null);

            // Composite description: the Ksc text followed by a nested list with the k_sc formula
            // and, one level deeper, the F_t and n_b rows.
            string Ksc = explanationsResourceProvider.GetString("Ksc") + FormulasBlock.UlWrapper(ulEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ul1argument + ul2argument)));

            // Passes true as the fifth argument, as the ASD k_sc row does, for the description
            // that holds list markup. The printed value is the stored ctx.CoeffKsc.
            formulas.AddNewExplanation("k_{sc} =", S.ToStr(ctx.CoeffKsc, ConverterType.OmegaTS_PhiTS_Format), null, Ksc, true, true);
            formulas.AddNewExplanation("\\phi =", S.ToStr(ctx.BoltSlipRes_Phi, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("PhiSlip"), false, true);

            // Emitted once after all rows are added; keep new explanation rows above it.
            formulas.GetExplanations();

            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
    }
}
