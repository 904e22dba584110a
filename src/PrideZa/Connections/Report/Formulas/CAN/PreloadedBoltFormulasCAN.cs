/*
 * Builds the HTML report section for a preloaded bolt check under the CAN code from a
 * BoltCheckResData result. GetFormulas always emits three blocks in this order: tension
 * resistance, slip resistance and the tension–shear interaction. Each block compares a value
 * already stored in the result with the acting force or with 1.0, and picks its comparison sign
 * from the matching unity check. The builders only format stored values and compute nothing
 * themselves. A detailing message is appended only when detailing failed and its check list is
 * present.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;

namespace PrideZa.Connections.Report.Formulas.CAN
{
    /// <summary>
    /// Class to generate Preloaded Bolt formulas CAN code.
    /// </summary>
    public class PreloadedBoltFormulasCAN : FormulasGenerator
    {
        /// <summary>
        /// Localized text source shared by all three builders. It is also passed on to the
        /// detailing message factory.
        /// </summary>
        private IExplanationsResourceProvider mResourceProvider;

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PreloadedBoltFormulasCAN"/> class.
        /// </summary>
        /// <param name="explanationsResourceProvider">provides explanations.</param>
        public PreloadedBoltFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
        {
            mResourceProvider = explanationsResourceProvider;
        }
        #endregion

        #region Formulas
        /// <summary>
        /// Tension block: prints T_r = 0.75·φ_b·A_b·F_u with the stored resistance and compares it
        /// with T_f.
        /// </summary>
        private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
        {
            // The sign comes from the unity check, not from comparing the two printed forces. A
            // check of 0.8, or exactly 1.0, prints T_r ≥ T_f, while 1.05 prints T_r < T_f.
            string checkSignTF = (ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(mResourceProvider.GetString("TensionCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.S65));
            // The coefficients belong to the formula label only. The number shown is
            // ctx.BoltTensionResistance, so editing the label text does not change the value.
            formulasBlock.NewEquation(
                @"T_r =" + ToStr(0.75, true) + @"\cdot \phi_b \cdot A_b \cdot F_u =",
                ToStr(ctx.BoltTensionResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                checkSignTF,
                @"T_f =", ToStr(ctx.BoltTensionForce, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            formulasBlock.AddNewExplanation(@"\phi_b =", ToStr(ctx.PhiBoltTensionShear, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("phiB"));
            formulasBlock.AddNewExplanation(@"A_b =", ToStr(ctx.ConnectorGrossArea, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, mResourceProvider.GetString("Ab"));
            formulasBlock.AddNewExplanation(@"F_u =", ToStr(ctx.ConnectorFu, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Fub"));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Slip block: prints V_s and compares it with V_f, taking the sign from the shear unity
        /// check. It cites the S64 reference.
        /// </summary>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
        {
            string checkSignSS = (ctx.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(mResourceProvider.GetString("SlipCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.S64));

            // Empty for unslotted holes, giving V_s = 0.53·c_s·k_s·A_b·F_u. With any slotted hole
            // the label becomes V_s = 0.75·0.53·…. The flag changes only the text; the value shown
            // is still ctx.BoltShearResistance.
            string multTerm = ctx.IsAnyHoleSlotted
                ? ToStr(0.75, true) + @" \cdot"
                : string.Empty;
            formulasBlock.NewEquation(
                @"V_s =" + multTerm + ToStr(0.53, true) + @"\cdot c_s \cdot k_s \cdot A_b \cdot F_u =",
                ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr,
                checkSignSS,
                @"V_f =", ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            formulasBlock.AddNewExplanation(@"c_s =", ToStr(ctx.SlipFactorCs, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("cs"));
            formulasBlock.AddNewExplanation(@"k_s =", ToStr(ctx.SlipCoeffKs, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("ks"));
            // Explains A_b with the AbGross resource key, while the tension and interaction blocks
            // use Ab for the same value.
            formulasBlock.AddNewExplanation(@"A_b =", ToStr(ctx.ConnectorGrossArea, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, mResourceProvider.GetString("AbGross"));
            formulasBlock.AddNewExplanation(@"F_u =", ToStr(ctx.ConnectorFu, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Fub"));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Interaction block: shows V_f/V_s + 1.9·T_f/(A_b·F_u) with the precomputed ratio and
        /// compares it with the literal 1.0.
        /// </summary>
        private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
        {
            // The relations are the reverse of the resistance blocks because the ratio sits on the
            // left. A ratio of 0.9 prints ≤ 1.0, and 1.2 prints > 1.0.
            string checkSignTS = (ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(mResourceProvider.GetString("InterCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.S63));

            // The right-hand side has no label and no unit, only the constant 1.0.
            formulasBlock.NewEquation(
                @"\frac{V_f}{V_s} +" + ToStr(1.9, true) + @"\cdot \frac{T_f}{A_b \cdot F_u} =",
                ToStr(ctx.InteractionTensionShear, SyneLin.Connections.Data.ConverterType._0_101), null,
                checkSignTS,
                null, ToStr(1.0, true), null);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            // Every input of the ratio is listed, so a reader can re-evaluate it from the printed
            // numbers.
            formulasBlock.AddNewExplanation(@"V_f =", ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr, mResourceProvider.GetString("BoltShearForceFactored"));
            formulasBlock.AddNewExplanation(@"V_s =", ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr, mResourceProvider.GetString("Vs"));
            formulasBlock.AddNewExplanation(@"T_f =", ToStr(ctx.BoltTensionForce, SyneLin.Connections.Data.ConverterType._6_100), ForceUnitStr, mResourceProvider.GetString("Tf"));
            formulasBlock.AddNewExplanation(@"A_b =", ToStr(ctx.ConnectorGrossArea, SyneLin.Connections.Data.ConverterType._4_100), AreaUnitStr, mResourceProvider.GetString("Ab"));
            formulasBlock.AddNewExplanation(@"F_u =", ToStr(ctx.ConnectorFu, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("Fub"));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Get report with PreloadedBolt formulas.
        /// </summary>
        /// <param name="results">the bolt check results.</param>
        /// <returns>Generated tex formulas.</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // A null or non-bolt result fails the pattern and raises ArgumentException before any
            // block is built.
            if (results is not BoltCheckResData boltResults)
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            TexGenerator generator = new TexGenerator();
            // The order of these three calls sets the order of the blocks in the report.
            generator.AddCalculationDescription(GetBoltTensileResistanceFormula(boltResults));
            generator.AddCalculationDescription(GetBoltShearResistanceFormula(boltResults));
            generator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(boltResults));

            // Both conditions are required: a failed detailing status with a null
            // DetailingChecksBolt adds nothing.
            if (!boltResults.IsDetailingStatusOK && boltResults.DetailingChecksBolt != null)
            {
                generator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltResults, this.InitializeDetailingCodeReference(), mResourceProvider));
            }

            return generator.GetHtmlContent();
        }

        #endregion
    }
}
