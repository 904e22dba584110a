/*
 * Writes the ASD plate report blocks: the design yield strength used in analysis and, for fire
 * analysis, the design values plus the elevated-temperature steel properties. Both methods fill a
 * FormulasBlock in the same order: header, headline equations, a "where" line, explanations, then
 * the closing blank line. Values come from PlateCheckResData. The only arithmetic done here
 * restores the unreduced yield strength and derives the proportional limit for display, and fixes
 * the printed capacity-design factors R_y and alpha_s.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Plate formulas for ASD American steel design codes
    /// </summary>
    public class PlateFormulasASD : IPlatesFormulasGeneratorAISC
    {
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <inheritdoc cref="PlateFormulasASD"/>>
        public PlateFormulasASD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <inheritdoc/>
        public string GetDesignYieldStrengthFormula(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

            // Dissipative items show the capacity-design value R_y F_y / alpha_s, read from
            // MaterialFyForCapacityDesign. All other items show F_y / Omega from MaterialDesignFy.
            if (ctx.IsDissipativeItem)
            {
                formulasBlock.NewEquation(@"\frac {R_{y} F_{y}} {\alpha_{s}} = ",
                    fg.ToStr(ctx.MaterialFyForCapacityDesign, ConverterType.Stress), fg.StressUnitStr);
            }
            else
            {
                formulasBlock.NewEquation(@"\frac {F_{y}} {\Omega} = ",
                    fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            }
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");

            formulasBlock.AddNewExplanation("F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr,
                explanationsResourceProvider.GetString("CharacteristicYieldStrength"));

            if (ctx.IsDissipativeItem)
            {
                // alpha_s is fixed at 1.5, and R_y is printed as OverstrengthFactor times 1.5. For
                // an OverstrengthFactor of 1.1, the report prints R_y = 1.65. These factors are
                // only printed; the headline value above comes from the results.
                double alphaS = 1.5 / 1.0;
                double rY = 1.5;
                formulasBlock.AddNewExplanation("R_{y} = ", fg.ToStr(ctx.OverstrengthFactor * rY), null,
                    fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("RatioExpectedToMinimumYieldStrength"),
                        fg.CodeReferenceProvider.GetCommon(SteelCommon.PresentationLogic.CodeReferences.ReferenceCommon.CapacityDesign)));
                formulasBlock.AddNewExplanation("\\alpha_{s} = ", fg.ToStr(alphaS), null,
                    fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("ForceLevelAdjustmentFactor"),
                        fg.CodeReferenceProvider.GetCommon(SteelCommon.PresentationLogic.CodeReferences.ReferenceCommon.OverStrengthFactor)));
            }
            else
            {
                // Omega is displayed from MaterialSafetyFactor, with the safety-factor code
                // reference appended to its explanation text.
                formulasBlock.AddNewExplanation("\\Omega = ", fg.ToStr(ctx.MaterialSafetyFactor), null,
                    fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("SafetyFactorForSteelMaterial"),
                        fg.CodeReferenceProvider.GetSteel(SteelCommon.PresentationLogic.CodeReferences.ReferenceSteel.AISC_Safety_Factor)));
            }

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <inheritdoc/>
        public string GetDesignValuesFormulasForFire(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            // MaterialFy holds the reduced F_y(T), so dividing by ky gives back the ambient F_y.
            // For example, 125 MPa with ky 0.5 gives 250 MPa. ky must be nonzero for this to be a
            // finite value.
            double unreducedFy = ctx.MaterialFy / ctx.ReductionFactorKyTheta;

            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

            // The headline F_y(T)/Omega and F_p(T)/Omega values are printed as stored in
            // MaterialDesignFy and ProportionalLimit. Only the property lines below use
            // unreducedFy.
            formulasBlock.NewEquation(@"\frac {F_{y}(T)} {\Omega} = ",
                fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            formulasBlock.NewEquation(@"\frac {F_{p}(T)} {\Omega} = ",
                fg.ToStr(ctx.ProportionalLimit, ConverterType.Stress), fg.StressUnitStr);

            // A second header in the same block separates the elevated-temperature properties from
            // the design values above it.
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"), null);

            formulasBlock.NewEquation("F_{y}(T) = k_{y} F_{y} = ",
                fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr);
            // F_p(T) is derived here as kp times the restored F_y. With F_y at 250 MPa and kp at
            // 0.4, it prints 100 MPa.
            formulasBlock.NewEquation("F_{p}(T) = k_{p} F_{y} = ",
                fg.ToStr(ctx.ReductionFactorKpTheta * unreducedFy, ConverterType.Stress), fg.StressUnitStr);
            // E(T) is read from SlopeOfLinearElasticRange and formatted with the stress converter,
            // the same as E in the explanations.
            formulasBlock.NewEquation("E(T) = k_{E} {E} = ",
                fg.ToStr(ctx.SlopeOfLinearElasticRange, ConverterType.Stress), fg.StressUnitStr);
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");

            formulasBlock.AddNewExplanation("F_{y} = ", fg.ToStr(unreducedFy, ConverterType.Stress), fg.StressUnitStr,
                explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
            formulasBlock.AddNewExplanation("E = ", fg.ToStr(ctx.MaterialModulusOfElasticity, ConverterType.Stress), fg.StressUnitStr,
                explanationsResourceProvider.GetString("ModulusOfElasticity"));
            formulasBlock.AddNewExplanation("k_{y} = ", fg.ToStr(ctx.ReductionFactorKyTheta), null,
                explanationsResourceProvider.GetString("ReductionFactorForYieldStrength"));
            formulasBlock.AddNewExplanation("k_{p} = ", fg.ToStr(ctx.ReductionFactorKpTheta), null,
                explanationsResourceProvider.GetString("ReductionFactorForProportionalLimit"));
            formulasBlock.AddNewExplanation("k_{E} = ", fg.ToStr(ctx.ReductionFactorKETheta), null,
                explanationsResourceProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
            formulasBlock.AddNewExplanation("\\Omega = ", fg.ToStr(ctx.MaterialSafetyFactor), null,
                fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("SafetyFactorForSteelMaterial"),
                    fg.CodeReferenceProvider.GetSteel(SteelCommon.PresentationLogic.CodeReferences.ReferenceSteel.AISC_Safety_Factor)));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }
    }
}
