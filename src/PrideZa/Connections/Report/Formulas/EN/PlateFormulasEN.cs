/*
 * Builds the HTML report fragment that explains how the design strength of a plate was obtained
 * under EN rules. GetFormulas checks that the result is plate data. It then adds to one
 * TexGenerator, in order, an optional hollow-section strength-reduction message and one of two
 * design-value blocks: the fire-situation values (plus a temperature derivation when fire
 * temperature data exists), or otherwise the ambient design yield strength. Each private generator
 * fills its own FormulasBlock with a header, equations and a "Where" list of symbol explanations,
 * and returns it as a string. Explanation texts come from the resource provider given to the
 * constructor, and code references come from CodeReferenceProvider.
 */
namespace PrideZa.Connections.Report.Formulas.EN
{
    using ConnectionBasicTypes;
    using SyneLin.Connections.Data;
    using ConModeler.ConnectionPlugIn;
    using PresentationLogic.Formulas;
    using ReportTools;
    using SteelCommon.PresentationLogic.CodeReferences;
    using System;
    using System.Text;

    /// <summary>
    /// Class containing the formulas generators and explanations for the check of the Plate per EN (Eurocodes) codes
    /// </summary>
    public class PlateFormulasEN : FormulasGenerator
    {
        /// <summary>
        /// Source of every localized header and explanation sentence in this class. It is set once
        /// in the constructor and is also handed to the shared fire-temperature builder.
        /// </summary>
        private Providers.IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateFormulasEN"/> class
        /// </summary>
        /// <param name="explanationsResourceProvider">The resource strings provider for explanations</param>
        public PlateFormulasEN(Providers.IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        #region FormulaGenerationMethods

        /// <summary>
        /// Chooses one of three formulas for f_yd from the result flags, and high-temperature
        /// analysis wins over the dissipative case. HT divides the ultimate strength by gamma_Mu, a
        /// dissipative item multiplies the yield strength by the overstrength factor gamma_ov, and
        /// otherwise the yield strength is divided by gamma_M0. The value shown is the precomputed
        /// MaterialDesignFy or MaterialFyForCapacityDesign; this method only displays it.
        /// </summary>
        private string GetDesignYieldStrengthFormula(PlateCheckResData plateResults)
        {
            FormulasBlock fb = new FormulasBlock();

            fb.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"));

            if (plateResults.IsAnalysisTypeHT)
            {
                fb.NewEquation(@"f_{yd} = \frac {f_{uk}} {\gamma_{Mu}} = ", ToStr(plateResults.MaterialDesignFy, ConverterType.Stress), StressUnitStr);
            }
            else if (plateResults.IsDissipativeItem)
            {
                fb.NewEquation(@"f_{yd} = \gamma_{ov} f_{yk} = ", ToStr(plateResults.MaterialFyForCapacityDesign, ConverterType.Stress), StressUnitStr);
            }
            else
            {
                fb.NewEquation(@"f_{yd} = \frac {f_{yk}} {\gamma_{M0}} = ", ToStr(plateResults.MaterialDesignFy, ConverterType.Stress), StressUnitStr);
            }

            fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);

            // The explained characteristic strength must match the equation above: HT shows the
            // unreduced ultimate strength, and both other cases show the yield strength.
            if (plateResults.IsAnalysisTypeHT)
            {
                fb.AddNewExplanation("f_{uk} = ", ToStr(plateResults.MaterialFuWithoutReduction, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("CharacteristicUltimateStrength"));
            }
            else
            {
                fb.AddNewExplanation(@"f_{yk} = ", ToStr(plateResults.MaterialFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
            }

            // Each factor cites a different standard part: EN 1993-1-2 for HT, EN 1998-1 for
            // dissipative items and EN 1993-1-1 otherwise.
            if (plateResults.IsAnalysisTypeHT)
            {
                fb.AddNewExplanation(@"\gamma_{Mu} = ", ToStr(plateResults.MaterialSafetyFactorHT), null, GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("PartialSafetyFactorHT"), CodeReferenceProvider.GetCommon(ReferenceCommon.S_EN_1993_1_2)));
            }
            else if (plateResults.IsDissipativeItem)
            {
                fb.AddNewExplanation(@"\gamma_{ov} = ", ToStr(plateResults.OverstrengthFactor), null, GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("OverstrengthFactor"), CodeReferenceProvider.GetCommon(ReferenceCommon.S_EN_1998_1)));
            }
            else
            {
                fb.AddNewExplanation(@"\gamma_{M0} = ", ToStr(plateResults.MaterialSafetyFactor), null, GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("PartialSafetyFactor"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_1)));
            }

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        private string GetDesignValuesFormulasForFire(PlateCheckResData plateResults)
        {
            // MaterialFy is already the temperature-reduced yield strength, as the f_y,theta
            // equation below shows, so dividing by k_y,theta recovers the ambient f_yk. For
            // example, MaterialFy 180e6 with k_y,theta 0.6 gives f_yk 300e6. A zero factor would
            // give an infinite or NaN value.
            double materialFy = plateResults.MaterialFy / plateResults.ReductionFactorKyTheta;

            FormulasBlock fb = new FormulasBlock();

            fb.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"));
            // Both design values are shown as already divided by gamma_M,fi; ProportionalLimit is
            // displayed exactly as the result holds it.
            fb.NewEquation(@"\frac {f_{y,\theta}} {\gamma_{M,fi}} = ", ToStr(plateResults.MaterialDesignFy, ConverterType.Stress), StressUnitStr);
            fb.NewEquation(@"\frac {f_{p,\theta}} {\gamma_{M,fi}} = ", ToStr(plateResults.ProportionalLimit, ConverterType.Stress), StressUnitStr);

            fb.NewHeader(explanationsResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"));
            fb.NewEquation(@"f_{y,\theta} = k_{y,\theta} f_{yk} = ", ToStr(plateResults.MaterialFy, ConverterType.Stress), StressUnitStr);
            // f_p,theta is not read from the result but recomputed from the recovered f_yk. For
            // example, k_p,theta 0.4 times 300e6 gives 120e6.
            fb.NewEquation(@"f_{p,\theta} = k_{p,\theta} f_{yk} = ", ToStr(plateResults.ReductionFactorKpTheta * materialFy, ConverterType.Stress), StressUnitStr);
            // Modulus values go through the stress converter because they share stress units.
            fb.NewEquation(@"E_{a,\theta} = k_{E,\theta} {E} = ", ToStr(plateResults.SlopeOfLinearElasticRange, ConverterType.Stress), StressUnitStr);

            fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            fb.AddNewExplanation(@"f_{yk} = ", ToStr(materialFy, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
            fb.AddNewExplanation(@"E = ", ToStr(plateResults.MaterialModulusOfElasticity, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("ModulusOfElasticity"));
            fb.AddNewExplanation(@"k_{y,\theta} = ", ToStr(plateResults.ReductionFactorKyTheta), null, explanationsResourceProvider.GetString("ReductionFactorForYieldStrength"));
            fb.AddNewExplanation(@"k_{p,\theta} = ", ToStr(plateResults.ReductionFactorKpTheta), null, explanationsResourceProvider.GetString("ReductionFactorForProportionalLimit"));
            fb.AddNewExplanation(@"k_{E,\theta} = ", ToStr(plateResults.ReductionFactorKETheta), null, explanationsResourceProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
            fb.AddNewExplanation(@"\gamma_{M,fi} = ", ToStr(plateResults.GammaMfi), null, explanationsResourceProvider.GetString("PartialFactorForFireSituation"));
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds an information, warning or error sentence about the hollow-section reduction
        /// factor Cf. The choice depends on the value of Cf and on the unreduced yield strength.
        /// </summary>
        private string GetWarningMessageForHighStrengthHSS(PlateCheckResData plateResults)
        {
            FormulasBlock fb = new FormulasBlock();

            fb.NewHeader(explanationsResourceProvider.GetString("HollowSectionReduction"));

            string referenceEC3_1_12_3_1_2 = CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_12_3_1_2);
            string referenceEC3_1_1Tab38 = CodeReferenceProvider.GetCommon(ReferenceCommon.S_EN_1993_1_1_Table_3_8);

            string cfStr = ToStr(plateResults.Cf);
            string designYieldStrengthStr = ToStr(plateResults.MaterialFyWithoutReduction, ConverterType.Stress) + " " + StressUnitStr;
            // The limits 4.6e8 and 7e8 are in the same base stress units as
            // MaterialFyWithoutReduction, which is compared with 7e8 below. They are converted for
            // display like any other stress.
            string recommendedMaximumYieldStrengthStr = ToStr(4.6e8, ConverterType.Stress) + " " + StressUnitStr;
            string allowedMaximumYieldStrengthStr = ToStr(7e8, ConverterType.Stress) + " " + StressUnitStr;

            // Both limit sentences share one resource template and differ only in the code
            // reference and limit value inserted.
            string recommendedMaximumStrengthSentenceStr = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthShouldNotExceed"), referenceEC3_1_12_3_1_2, recommendedMaximumYieldStrengthStr);
            string limitStrengthSentenceStr = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthShouldNotExceed"), referenceEC3_1_1Tab38, allowedMaximumYieldStrengthStr);
            string warningSentenceStr = string.Format(explanationsResourceProvider.GetString("YieldStrengthIsReducedByFactor"), designYieldStrengthStr, cfStr);

            string strengthIsReducedInfoEN1993_1_12 = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthIsReducedByFactor"), referenceEC3_1_12_3_1_2, designYieldStrengthStr, cfStr);
            string strengthIsReducedInfoTable38 = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthIsReducedByFactor"), referenceEC3_1_1Tab38, designYieldStrengthStr, cfStr);

            StringBuilder message = new StringBuilder();
            // Cf 0.90 gives only an information note citing EN 1993-1-12. Cf 0.86 or 0.80 gives a
            // warning when the unreduced yield strength is at most 7e8 and an error above it. For
            // example, 6.9e8 gives a warning, while 7.2e8 gives an error listing both limits. Any
            // other Cf throws NotSupportedException, which propagates out of GetFormulas.
            switch (plateResults.Cf)
            {
                case 0.90:
                    message.Append(explanationsResourceProvider.GetString("Information") + ": ");
                    message.Append(strengthIsReducedInfoEN1993_1_12);
                    break;
                case 0.86:
                case 0.80:
                    if (plateResults.MaterialFyWithoutReduction <= 7e8)
                    {
                        message.Append(explanationsResourceProvider.GetString("Warning") + ": ");
                        message.Append(recommendedMaximumStrengthSentenceStr);
                        message.Append(" " + strengthIsReducedInfoTable38);
                    }
                    else
                    {
                        message.Append(explanationsResourceProvider.GetString("Error") + ": ");
                        message.Append(recommendedMaximumStrengthSentenceStr);
                        message.Append(" " + limitStrengthSentenceStr);
                        message.Append(" " + warningSentenceStr);
                        message.Append(" " + explanationsResourceProvider.GetString("CodesProhibitVeryHighStrengthSteelForHSS"));
                    }

                    break;
                default:
                    throw new NotSupportedException();
            }

            fb.NewPlainHtml(message.ToString(), false, EquationPart.Right, "div");
            fb.NewBlankLine();
            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Delegates to the shared plate builder, passing the results, this generator and the
        /// resource provider.
        /// </summary>
        private string GetFireTemperatureCalculationFormula(PlateCheckResData plateResults)
        {
            FormulaHelpers.CommonFormulasBuilderPlate builder = new FormulaHelpers.CommonFormulasBuilderPlate(plateResults, this, explanationsResourceProvider);
            return builder.GetFireTemperatureCalculationFormula();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Generates the formula html content for given type of check result
        /// </summary>
        /// <param name="results">The result of type <see cref="PlateCheckResData"/></param>
        /// <returns>The html content in a format of a single div element.</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any other result type is rejected with ArgumentException instead of being rendered.
            if (!(results is PlateCheckResData ctx))
            {
                throw new ArgumentException("Expected PlateCheckResData", nameof(results));
            }

            TexGenerator tb = new TexGenerator();

            // The hollow-section message is added before the design values, so it comes first in
            // the output.
            if (ctx.IsHSSReduction)
            {
                tb.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(ctx));
            }

            // Fire analysis replaces the ambient design-strength block. The temperature derivation
            // is added only when the result carries fire temperature data.
            if (ctx.IsAnalysisTypeFIR)
            {
                tb.AddCalculationDescription(GetDesignValuesFormulasForFire(ctx));

                if (ctx.FireTemperatureCalculationData != null)
                {
                    tb.AddCalculationDescription(GetFireTemperatureCalculationFormula(ctx));
                }
            }
            else
            {
                tb.AddCalculationDescription(GetDesignYieldStrengthFormula(ctx));
            }

            return tb.GetHtmlContent();
        }
        #endregion
    }


}
