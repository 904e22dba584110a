/*
 * Formats the LRFD design material values of a plate as HTML formula blocks and follows the ASD
 * plate generator step for step apart from the factor shown. GetDesignYieldStrengthFormula shows
 * R_y F_y for dissipative items and φF_y otherwise, explaining F_y and the chosen factor.
 * GetDesignValuesFormulasForFire shows φ-scaled values at temperature, the reduced properties and
 * the k factors.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using ConModeler.Report.HtmlReport.Resources;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Plate
{
    public class PlateFormulasLRFD : IPlatesFormulasGeneratorAISC
    {
        public PlateFormulasLRFD()
        {
        }



        public string GetDesignYieldStrengthFormula(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.DesignValuesUsedInAnalysis, null);
            if (ctx.IsDissipativeItem)
            {
                // There is no α_s on this path: the printed value is MaterialFyForCapacityDesign,
                // and R_y below is OverstrengthFactor as stored.
                context.NewEquation(@"R_{y} F_{y} = ", fg.ToStr(ctx.MaterialFyForCapacityDesign, ConverterType.Stress), fg.StressUnitStr);
                
            }
            else
            {
                context.NewEquation(@"\phi F_{y} = ", fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            }
            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            context.AddNewExplanation("F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr, Explanations.CharacteristicYieldStrength, false, true);
            if (ctx.IsDissipativeItem)
            {
                context.AddNewExplanation("R_{y} = ", fg.ToStr(ctx.OverstrengthFactor, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.RatioExpectedToMinimumYieldStrength, "RatioExpectedToMinimumYieldStrength", Explanations.Table), false, true);
            }
            else
            {
                // φ is printed from MaterialSafetyFactor, the same field the ASD generator prints
                // as Ω.
                context.AddNewExplanation(@"\phi = ", fg.ToStr(ctx.MaterialSafetyFactor, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.ResistanceFactorForSteelMaterial, "ResistanceFactorForSteelMaterial"), false, true);
            }
            context.GetExplanations();
            context.NewBlankLine(1);
            return context.GetFormulasBlock();
        }
        
        
        
        public string GetDesignValuesFormulasForFire(PlateCheckResData ctx, IFormulaStringUtil fg)
        {
            // MaterialFy is already the reduced F_y(T), as printed below, so dividing by k_y gives
            // back the ambient F_y; 180 with k_y 0.6 gives 300.
            var materialFy = ctx.MaterialFy / ctx.ReductionFactorKyTheta;
            //reductions are now included in 'Material' Block
            FormulasBlock context = new FormulasBlock();
            context.NewHeader(Explanations.DesignValuesUsedInAnalysis, null);
            // Both headline values come straight from MaterialDesignFy and ProportionalLimit, and
            // nothing here multiplies by φ.
            context.NewEquation(@"\phi F_{y}(T) = ", fg.ToStr(ctx.MaterialDesignFy, ConverterType.Stress), fg.StressUnitStr);
            context.NewEquation(@"\phi F_{p}(T) = ", fg.ToStr(ctx.ProportionalLimit, ConverterType.Stress), fg.StressUnitStr);

            context.NewHeader(Explanations.PropertiesAtElevatedTemperaturesSteel, null);
            context.NewEquation(@"F_{y}(T) = k_{y} F_{y} = ", fg.ToStr(ctx.MaterialFy, ConverterType.Stress), fg.StressUnitStr);
            // Unlike the φF_p(T) line, this value is rebuilt from k_p and the recovered F_y, so
            // k_p 0.4 on 300 gives 120.
            context.NewEquation(@"F_{p}(T) = k_{p} F_{y} = ", fg.ToStr(ctx.ReductionFactorKpTheta * materialFy, ConverterType.Stress), fg.StressUnitStr);
            context.NewEquation(@"E(T) = k_{E} {E} = ", fg.ToStr(ctx.SlopeOfLinearElasticRange, ConverterType.Stress), fg.StressUnitStr);

            context.NewPlainHtml(Explanations.Where, false, EquationPart.LeftText, HTMLTag.SPAN);
            context.AddNewExplanation("F_{y} = ", fg.ToStr(materialFy, ConverterType.Stress), fg.StressUnitStr, Explanations.CharacteristicYieldStrength, false, true);
            context.AddNewExplanation("E = ", fg.ToStr(ctx.MaterialModulusOfElasticity, ConverterType.Stress), fg.StressUnitStr, Explanations.ModulusOfElasticity, false, true);
            context.AddNewExplanation("k_{y} = ", fg.ToStr(ctx.ReductionFactorKyTheta, ConverterType.Factor), null, Explanations.ReductionFactorForYieldStrength, false, true);
            context.AddNewExplanation("k_{p} = ", fg.ToStr(ctx.ReductionFactorKpTheta, ConverterType.Factor), null, Explanations.ReductionFactorForProportionalLimit, false, true);
            context.AddNewExplanation("k_{E} = ", fg.ToStr(ctx.ReductionFactorKETheta, ConverterType.Factor), null, Explanations.ReductionFactorForSlopeOfLinearElasticRange, false, true);
            context.AddNewExplanation(@"\phi = ", fg.ToStr(ctx.MaterialSafetyFactor, ConverterType.Factor), null, fg.GetExplanationWithCodeReference(Explanations.ResistanceFactorForSteelMaterial, "ResistanceFactorForSteelMaterial"), false, true);

            // Runs once after every explanation is added and before GetFormulasBlock; its result
            // is discarded.
            context.GetExplanations();
            context.NewBlankLine(1);
            return context.GetFormulasBlock();
        }
    }
}
