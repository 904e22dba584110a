/*
 * Writes the LRFD plate report blocks, following the ASD generator with phi in place of Omega. The
 * first block is the design yield strength used in analysis. For fire analysis, the second block
 * gives the reduced design values plus the elevated-temperature steel properties. Each method
 * fills one FormulasBlock, from the header through the headline equations, the "where" line and
 * the explanations, to a closing blank line, and returns its HTML. Apart from restoring the
 * unreduced yield strength and deriving the proportional limit in the fire block, every number is
 * read from PlateCheckResData.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Plate formulas for LRFD American steel design codes
    /// </summary>
    public class PlateFormulasLRFD : IPlatesFormulasGeneratorAISC
    {
        readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <inheritdoc cref="PlateFormulasLRFD"/>>
        public PlateFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <inheritdoc/>
        public string GetDesignYieldStrengthFormula(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

            // Dissipative items print R_y F_y from MaterialFyForCapacityDesign. All other items
            // print phi F_y from MaterialDesignFy.
            if (ctx.IsDissipativeItem)
            {
                formulasBlock.NewEquation(@"R_{y} F_{y} = ",
                    fg.ToStr(ctx.MaterialFyForCapacityDesign, ConverterType.Stress), fg.StressUnitStr);
            }
            else
            {
                formulasBlock.NewEquation(@"\phi F_{y} = ",
                    fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            }
            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");

            formulasBlock.AddNewExplanation("F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr,
                explanationsResourceProvider.GetString("CharacteristicYieldStrength"));

            if (ctx.IsDissipativeItem)
            {
                // Here R_y is printed as OverstrengthFactor as stored, with no extra factor, and
                // no alpha_s line follows, unlike the ASD version.
                formulasBlock.AddNewExplanation("R_{y} = ", fg.ToStr(ctx.OverstrengthFactor), null,
                    fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("RatioExpectedToMinimumYieldStrength"),
                        fg.CodeReferenceProvider.GetCommon(SteelCommon.PresentationLogic.CodeReferences.ReferenceCommon.CapacityDesign)));
            }
            else
            {
                // phi is shown from MaterialSafetyFactor, with the resistance-factor code
                // reference appended to its explanation text.
                formulasBlock.AddNewExplanation("\\phi = ", fg.ToStr(ctx.MaterialSafetyFactor), null,
                    fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("ResistanceFactorForSteelMaterial"),
                        fg.CodeReferenceProvider.GetSteel(SteelCommon.PresentationLogic.CodeReferences.ReferenceSteel.AISC_Resistance_Factor)));
            }

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        /// <inheritdoc/>
        public string GetDesignValuesFormulasForFire(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            // Undoes the ky reduction held in MaterialFy. For example, 150 MPa at ky 0.6 gives 250
            // MPa. ky must be nonzero for a finite value.
            double unreducedFy = ctx.MaterialFy / ctx.ReductionFactorKyTheta;

            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

            // The headline fire values are printed as stored. Only the property lines below use
            // unreducedFy.
            formulasBlock.NewEquation(@"\phi F_{y}(T) = ",
                fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            formulasBlock.NewEquation(@"\phi F_{p}(T) = ",
                fg.ToStr(ctx.ProportionalLimit, ConverterType.Stress), fg.StressUnitStr);

            formulasBlock.NewHeader(explanationsResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"), null);
            formulasBlock.NewEquation("F_{y}(T) = k_{y} F_{y} = ",
                fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr);
            // With the 250 MPa from the example above and kp at 0.36, F_p(T) prints as 90 MPa.
            formulasBlock.NewEquation("F_{p}(T) = k_{p} F_{y} = ",
                fg.ToStr(ctx.ReductionFactorKpTheta * unreducedFy, ConverterType.Stress), fg.StressUnitStr);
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
            // Listed after the three temperature reduction factors, in the same position Omega
            // takes in the ASD fire block.
            formulasBlock.AddNewExplanation("\\phi = ", fg.ToStr(ctx.MaterialSafetyFactor), null,
                fg.GetExplanationSupplementedByCodeReference(explanationsResourceProvider.GetString("ResistanceFactorForSteelMaterial"),
                    fg.CodeReferenceProvider.GetSteel(SteelCommon.PresentationLogic.CodeReferences.ReferenceSteel.AISC_Resistance_Factor)));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }
    }
}
