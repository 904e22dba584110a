/*
 * Formats the ASD design material values of a plate as HTML formula blocks.
 * GetDesignYieldStrengthFormula branches on IsDissipativeItem. The capacity design path shows R_y
 * F_y/α_s with R_y and α_s explained; the other path shows F_y/Ω with Ω explained.
 * GetDesignValuesFormulasForFire shows the temperature-reduced design values, the reduced
 * properties and the reduction factors. Each method builds a new FormulasBlock, adds a header,
 * equations and a where list, then returns its text.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Plate
{
    public class PlateFormulasASD : IPlatesFormulasGeneratorAISC
    {
        public PlateFormulasASD()
        {
        }

       

        /// <summary>
        /// IsDissipativeItem is tested twice, once for the headline equation and once for the
        /// explanations, so the two branches must stay in step.
        /// </summary>
        public string GetDesignYieldStrengthFormula(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.DesignValuesUsedInAnalysis, null);
            if (ctx.IsDissipativeItem)
            {
                context.NewEquation(@"\frac {R_{y} F_{y}} {\alpha_{s}} = ", fg.ToStr(ctx.MaterialFyForCapacityDesign, ConverterType.Stress), fg.StressUnitStr);

            }
            else
            {
                context.NewEquation(@"\frac {F_{y}} {\Omega} = ", fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            }

            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            context.AddNewExplanation("F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr, Explanations.CharacteristicYieldStrength, false, true);
            if (ctx.IsDissipativeItem)
            {
                // α_s is fixed at 1.5 in this method. It is printed as α_s and also multiplies
                // OverstrengthFactor to give the printed R_y, so 1.1 shows as 1.65.
                double alphaS = 1.5;
                context.AddNewExplanation("R_{y} = ", fg.ToStr(ctx.OverstrengthFactor*alphaS, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.RatioExpectedToMinimumYieldStrength, "RatioExpectedToMinimumYieldStrength", Explanations.Table), false, true);
                context.AddNewExplanation(@"\alpha_{s} = ", fg.ToStr(alphaS, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.ForceLevelAdjustmentFactor, "ForceLevelAdjustmentFactor", Explanations.Table), false, true);
            }
            else
            {
                context.AddNewExplanation(@"\Omega = ", fg.ToStr(ctx.MaterialSafetyFactor, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.SafetyFactorForSteelMaterial, "SafetyFactorForSteelMaterial"), false, true);
            }
            context.GetExplanations();
            context.NewBlankLine(1);
            return context.GetFormulasBlock();
        }

        public string GetDesignValuesFormulasForFire(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            // ctx.MaterialFy already holds the reduced F_y(T), as the equation below prints it, so
            // dividing by k_y recovers the ambient yield strength: MaterialFy 200 with k_y 0.8
            // gives F_y 250.
            var materialFy = ctx.MaterialFy / ctx.ReductionFactorKyTheta;
            //reductions are now included in 'Material' Block
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.DesignValuesUsedInAnalysis, null);
            context.NewEquation(@"\frac {F_{y}(T)} {\Omega} = ", fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            context.NewEquation(@"\frac {F_{p}(T)} {\Omega} = ", fg.ToStr(ctx.ProportionalLimit, ConverterType.Stress), fg.StressUnitStr);

            context.NewHeader(Explanations.PropertiesAtElevatedTemperaturesSteel, null);
            context.NewEquation(@"F_{y}(T) = k_{y} F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr);
            // F_p(T) is rebuilt as k_p times the recovered F_y, so k_p 0.6 on 250 gives 150. The
            // headline F_p(T)/Ω above prints ctx.ProportionalLimit instead.
            context.NewEquation(@"F_{p}(T) = k_{p} F_{y} = ", fg.ToStr(ctx.ReductionFactorKpTheta * materialFy, ConverterType.Stress), fg.StressUnitStr);
            // E(T) is the stored SlopeOfLinearElasticRange, formatted with the stress converter
            // like E in the where list.
            context.NewEquation(@"E(T) = k_{E} {E} = ", fg.ToStr(ctx.SlopeOfLinearElasticRange, ConverterType.Stress), fg.StressUnitStr);

            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            context.AddNewExplanation("F_{y} = ", fg.ToStr(materialFy, ConverterType.Stress), fg.StressUnitStr, Explanations.CharacteristicYieldStrength, false, true);
            context.AddNewExplanation("E = ", fg.ToStr(ctx.MaterialModulusOfElasticity, ConverterType.Stress), fg.StressUnitStr, Explanations.ModulusOfElasticity, false, true);
            context.AddNewExplanation("k_{y} = ", fg.ToStr(ctx.ReductionFactorKyTheta, ConverterType.Factor), null, Explanations.ReductionFactorForYieldStrength, false, true);
            context.AddNewExplanation("k_{p} = ", fg.ToStr(ctx.ReductionFactorKpTheta, ConverterType.Factor), null, Explanations.ReductionFactorForProportionalLimit, false, true);
            context.AddNewExplanation("k_{E} = ", fg.ToStr(ctx.ReductionFactorKETheta, ConverterType.Factor), null, Explanations.ReductionFactorForSlopeOfLinearElasticRange, false, true);
            // Ω is printed from MaterialSafetyFactor, the same field used in the non-dissipative
            // yield strength block.
            context.AddNewExplanation(@"\Omega = ", fg.ToStr(ctx.MaterialSafetyFactor, ConverterType.Factor), null,  fg.GetExplanationWithCodeReference(Explanations.SafetyFactorForSteelMaterial, "SafetyFactorForSteelMaterial"), false, true);
            context.GetExplanations();
            context.NewBlankLine(1);
            return context.GetFormulasBlock();
        }
    }
}
