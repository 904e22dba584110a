/*
 * Builds the HTML report section for a plate check under the CAN code from a PlateCheckResData
 * result. GetFormulas checks the result type, then fills a TexGenerator with blocks in a fixed
 * order. A hollow-section reduction message comes first when IsHSSReduction is set. It is followed
 * by either the fire-design values or the ordinary design yield strength, chosen by
 * IsAnalysisTypeFIR. Each private builder fills its own FormulasBlock with a header, equations and
 * a "Where" list of explanations, and returns the block as a string, with every label taken from
 * the resource provider given to the constructor.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;

namespace PrideZa.Connections.Report.Formulas.CAN
{
    /// <summary>
    /// Class to generate Plate formulas CAN code.
    /// </summary>
    public class PlateFormulasCAN : FormulasGenerator
    {
        /// <summary>
        /// Source of all localized labels and explanation texts. It is set once in the constructor
        /// and read by every builder, and it is not null-checked, so a null provider fails at the
        /// first GetString call.
        /// </summary>
        private IExplanationsResourceProvider mResourceProvider;

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateFormulasCAN"/> class.
        /// </summary>
        /// <param name="explanationsResourceProvider">provides explanations.</param>
        public PlateFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
        {
            mResourceProvider = explanationsResourceProvider;
        }
        #endregion

        #region Formulas

        /// <summary>
        /// Builds the design-value block for non-fire analysis. IsDissipativeItem switches the
        /// equation and the matching explanation together. Dissipative items show the
        /// capacity-design value R_y F_y with the overstrength factor. All others show φF_y with
        /// the steel resistance factor.
        /// </summary>
        private string GetDesignYieldStrengthFormula(PlateCheckResData ctx)
        {
            FormulasBlock formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(mResourceProvider.GetString("DesignValuesUsedInAnalysis"));
            if (ctx.IsDissipativeItem)
                formulasBlock.NewEquation(@"R_{y} F_{y} = ", ToStr(ctx.MaterialFyForCapacityDesign, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr);
            else
                formulasBlock.NewEquation(@"\phi F_{y} = ", ToStr(ctx.MaterialDesignFy, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr);

            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            formulasBlock.AddNewExplanation(@"F_{y} = ", ToStr(ctx.MaterialFy, SyneLin.Connections.Data.ConverterType._8_50_), StressUnitStr, mResourceProvider.GetString("CharacteristicYieldStrength"));
            // Uses the same test as the equation above, so the factor explained here is always the
            // one that appears in that equation.
            if (ctx.IsDissipativeItem)
                formulasBlock.AddNewExplanation(@"R_{y} = ", ToStr(ctx.OverstrengthFactor, SyneLin.Connections.Data.ConverterType._0_101), null, GetExplanationSupplementedByCodeReference(mResourceProvider.GetString("OverstrengthFactor"), CodeReferenceProvider.GetSteel(ReferenceSteel.S55)));
            else
                formulasBlock.AddNewExplanation(@"\phi = ", ToStr(ctx.MaterialSafetyFactor, SyneLin.Connections.Data.ConverterType._0_101), null, GetExplanationSupplementedByCodeReference(mResourceProvider.GetString("ResistanceFactorForSteelMaterial"), CodeReferenceProvider.GetSteel(ReferenceSteel.S67)));

            // Called after every AddNewExplanation and before the blank line and GetFormulasBlock,
            // the same order used by every builder in these files.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the fire-design block in three parts. First come the design values at temperature
        /// (φF_ym, φF_pm), then the elevated-temperature properties, then a "Where" list of the
        /// ambient values and reduction factors.
        /// </summary>
        private string GetDesignValuesFormulasForFire(PlateCheckResData ctx)
        {
            string stressStr = StressUnitStr;
            // MaterialFy is printed below as F_ym = k_y F_y, so dividing it by k_y gives back the
            // ambient F_y. Example: MaterialFy = 175 MPa and k_y = 0.5 give F_y = 350 MPa. With
            // k_p = 0.4, the F_pm line then shows 0.4 × 350 = 140 MPa.
            double fyAtTemp = ctx.MaterialFy / ctx.ReductionFactorKyTheta;

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(mResourceProvider.GetString("DesignValuesUsedInAnalysis"));
            formulasBlock.NewEquation(@"\phi F_{ym} = ", ToStr(ctx.MaterialDesignFy, SyneLin.Connections.Data.ConverterType._8_50_), stressStr);
            formulasBlock.NewEquation(@"\phi F_{pm} = ", ToStr(ctx.ProportionalLimit, SyneLin.Connections.Data.ConverterType._8_50_), stressStr);
            formulasBlock.NewHeader(mResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"));
            formulasBlock.NewEquation(@"F_{ym} = k_{y} F_{y} = ", ToStr(ctx.MaterialFy, SyneLin.Connections.Data.ConverterType._8_50_), stressStr);
            // F_pm is computed here from k_p and the recovered ambient F_y, not read from the
            // result data.
            formulasBlock.NewEquation(@"F_{pm} = k_{p} F_{y} = ", ToStr(ctx.ReductionFactorKpTheta * fyAtTemp, SyneLin.Connections.Data.ConverterType._8_50_), stressStr);
            formulasBlock.NewEquation(@"E_{m} = k_{E} {E} = ", ToStr(ctx.SlopeOfLinearElasticRange, SyneLin.Connections.Data.ConverterType._8_50_), stressStr);
            formulasBlock.NewPlainHtml(mResourceProvider.GetString("Where"));

            // The recovered ambient value fyAtTemp, not ctx.MaterialFy, is the one explained as
            // the characteristic F_y.
            formulasBlock.AddNewExplanation(@"F_{y} = ", ToStr(fyAtTemp, SyneLin.Connections.Data.ConverterType._8_50_), stressStr, mResourceProvider.GetString("CharacteristicYieldStrength"));
            formulasBlock.AddNewExplanation(@"E = ", ToStr(ctx.MaterialModulusOfElasticity, SyneLin.Connections.Data.ConverterType._8_50_), stressStr, mResourceProvider.GetString("ModulusOfElasticity"));
            formulasBlock.AddNewExplanation(@"k_{y} = ", ToStr(ctx.ReductionFactorKyTheta, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("ReductionFactorForYieldStrength"));
            formulasBlock.AddNewExplanation(@"k_{p} = ", ToStr(ctx.ReductionFactorKpTheta, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("ReductionFactorForProportionalLimit"));
            formulasBlock.AddNewExplanation(@"k_{E} = ", ToStr(ctx.ReductionFactorKETheta, SyneLin.Connections.Data.ConverterType._0_101), null, mResourceProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
            // The resistance factor is explained with the same S67 code reference as in the
            // non-fire block.
            formulasBlock.AddNewExplanation(@"\phi = ", ToStr(ctx.MaterialSafetyFactor, SyneLin.Connections.Data.ConverterType._0_101), null, GetExplanationSupplementedByCodeReference(mResourceProvider.GetString("ResistanceFactorForSteelMaterial"), CodeReferenceProvider.GetSteel(ReferenceSteel.S67)));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the warning or error text shown when a hollow section's yield strength is reduced
        /// by the factor Cf. The text is put together from localized format strings filled with
        /// code references, the unreduced yield strength and the factor.
        /// </summary>
        private string GetWarningMessageForHighStrengthHSS(PlateCheckResData ctx)
        {
            FormulasBlock formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(mResourceProvider.GetString("HollowSectionReduction"));

            var refShs = CodeReferenceProvider.GetCommon(ReferenceCommon.AISC_360_16_SHS);
            var refRhs = CodeReferenceProvider.GetCommon(ReferenceCommon.AISC_360_16_RHS);
            var factorStr = ToStr(ctx.Cf, SyneLin.Connections.Data.ConverterType._0_101);
            var yieldStr = ToStr(ctx.MaterialFyWithoutReduction, SyneLin.Connections.Data.ConverterType._8_50_) + " " + StressUnitStr;
            // Limit quoted in the permitted-materials sentence. It is only formatted for display
            // and is never compared against any value.
            const double YIELD_LIMIT = 358527378.56;
            var refShsMessage = ToStr(YIELD_LIMIT, SyneLin.Connections.Data.ConverterType._8_50_) + " " + StressUnitStr;
            // Threshold that separates the warning case from the error case below. It is also the
            // value quoted in the too-high message.
            const double VERY_HIGH_YIELD_LIMIT = 700000000;
            var veryHighYieldLimitStr = ToStr(VERY_HIGH_YIELD_LIMIT, SyneLin.Connections.Data.ConverterType._8_50_) + " " + StressUnitStr;

            // All four messages are formatted before the branch, although each branch uses only
            // some of them. The placeholder order in each resource string has to match the
            // arguments passed here.
            var materialLimit = string.Format(mResourceProvider.GetString("OnlyMaterialsWithYieldStrengthBelowLimitArePermitted"), refRhs, refShsMessage);
            var yieldTooHighMessage = string.Format(mResourceProvider.GetString("HSSYieldStrengthShouldNotExceed"), refShs, veryHighYieldLimitStr);
            var reductionMessage = string.Format(mResourceProvider.GetString("YieldStrengthIsReducedByFactor"), yieldStr, factorStr);
            var fullMessage = string.Format(mResourceProvider.GetString("HSSYieldStrengthIsReducedByFactor"), refShs, yieldStr, factorStr);

            var messageString = new System.Text.StringBuilder();

            var reductionFactor = ctx.Cf;
            // Only the three exact factor values are handled. Any other Cf reaches the throw
            // below, so IsHSSReduction must not be set together with another factor. Example: Cf =
            // 0.86 with an unreduced yield of 500 MPa takes the warning path.
            if (reductionFactor == 0.9 || reductionFactor == 0.86 || reductionFactor == 0.8)
            {
                // Yield strength does not exceed 700 MPa - the warning only
                if (ctx.MaterialFyWithoutReduction <= VERY_HIGH_YIELD_LIMIT)
                {
                    // Warning path: the word Warning, then the permitted-materials sentence, then
                    // the reduction notice with its code reference.
                    messageString.Append($"{mResourceProvider.GetString("Warning")}: ");
                    messageString.Append($"{materialLimit}");
                    messageString.Append($" {fullMessage}");
                }
                else
                {
                    // Yield strength is above 700 MPa - the error
                    messageString.Append($"{mResourceProvider.GetString("Error")}: ");
                    // Error path: after the same permitted-materials sentence, it adds the
                    // too-high notice, the plain reduction notice and the prohibition sentence,
                    // each preceded by a space.
                    messageString.Append($"{materialLimit}");
                    messageString.Append($" {yieldTooHighMessage}");
                    messageString.Append($" {reductionMessage}");
                    messageString.Append($" {mResourceProvider.GetString("CodesProhibitVeryHighStrengthSteelForHSS")}");
                }
            }
            else
            {
                // Reached for any Cf outside the three handled values. The exception propagates
                // out of GetFormulas, so no report content is returned for the plate.
                throw new NotImplementedException();
            }

            // The whole message is emitted as one raw HTML div rather than as equations.
            formulasBlock.NewPlainHtml(messageString.ToString(), false, EquationPart.ContinuosBeginning, "div");

            formulasBlock.NewBlankLine(1);

            return formulasBlock.GetFormulasBlock();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Get report with Plate formulas.
        /// </summary>
        /// <param name="results">check result data.</param>
        /// <returns>formulas content</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // A result of any other type, or null, fails the pattern and is rejected with
            // ArgumentException before any output is built.
            if (results is not PlateCheckResData plateResults)
            {
                throw new ArgumentException("Expected PlateCheckResData", nameof(results));
            }

            TexGenerator generator = new TexGenerator();

            // Added first, so the hollow-section message appears above the design values.
            if (plateResults.IsHSSReduction)
            {
                generator.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(plateResults));
            }

            // Exactly one of the two design-value blocks is added for every plate.
            if (plateResults.IsAnalysisTypeFIR)
            {
                generator.AddCalculationDescription(GetDesignValuesFormulasForFire(plateResults));
            }
            else
            {
                generator.AddCalculationDescription(GetDesignYieldStrengthFormula(plateResults));
            }

            return generator.GetHtmlContent();
        }

        #endregion
    }
}
