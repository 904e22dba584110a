/*
 * Builds the report text for a plate check under IS. GetFormulas accepts only plate check results
 * and fills a TexGenerator with separate formula blocks. A high-strength-steel warning comes first
 * when the results flag an HSS reduction. One design-values block always follows, and a fire
 * analysis picks the temperature-reduced variant. Each private builder creates its own
 * FormulasBlock, reads precomputed values from the results and localised text from the provider
 * stored at construction, and returns the finished block as a string.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Formulas.IS
{
    /// <summary>
    /// Plate formulas
    /// </summary>
    public class PlateFormulasIS : FormulasGenerator
    {
        /// <summary>
        /// Provider of explanations
        /// </summary>
        private IExplanationsResourceProvider exp;

        /// <summary>
        /// Constructor with explanations
        /// </summary>
        /// <param name="explanationsResourceProvider"> Provider of explanations</param>
        public PlateFormulasIS(IExplanationsResourceProvider explanationsResourceProvider)
        {
            // The provider is stored as given, with no null check; every builder later calls
            // GetString on it for headers and explanation labels.
            exp = explanationsResourceProvider;
        }

        /// <summary>
        /// Create formulas
        /// </summary>
        /// <param name="results">Connection check results</param>
        /// <returns>Formulas</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // The as cast yields null for any other result type or a null argument, and that
            // becomes an ArgumentException naming the parameter instead of a later
            // NullReferenceException.
            PlateCheckResData ctx = results as PlateCheckResData;
            if (ctx == null)
            {
                throw new ArgumentException("Expected PlateCheckResData", nameof(results));
            }

            TexGenerator generator = new TexGenerator();

            // The warning is added before the design values, so it appears at the top of this
            // check's description.
            if (ctx.IsHSSReduction)
            {                
                generator.AddCalculationDescription(this.GetWarningMessageForHighStrengthHSS(ctx));
            }

            // The two design-value blocks exclusively replace each other: a fire analysis shows
            // temperature-reduced properties and never the ambient f_yd block.
            if (ctx.IsAnalysisTypeFIR)
            {
                generator.AddCalculationDescription(this.GetDesignValuesFormulasForFire(ctx));
            }
            else
            {
                generator.AddCalculationDescription(this.GetDesignYieldStrengthFormula(ctx));
            }
            return generator.GetHtmlContent();
        }

        /// <summary>
        /// Get the design yield strength in Formula.
        /// </summary>
        /// <param name="ctx"> Plate check data.</param>
        /// <returns> Formula displaying the calculation of the design yield strength.</returns>
        private string GetDesignYieldStrengthFormula(PlateCheckResData ctx)
        {
            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(exp.GetString("DesignValuesUsedInAnalysis"));

            // For dissipative items f_yd is printed as the overstrength-raised yield strength,
            // using the capacity-design value. Otherwise it is f_yk over the partial factor, using
            // MaterialDesignFy. Both right-hand values come from the results and are not computed
            // here.
            if (ctx.IsDissipativeItem)
            {
                eq.NewEquation(
                    "f_{yd} = {\\gamma_{ov}} f_{yk} = ",
                    this.ToStr(ctx.MaterialFyForCapacityDesign, ConverterType.Stress),
                    this.StressUnitStr); 
            } else
            {
                eq.NewEquation(
                    "f_{yd} = \\frac {f_{yk}} {\\gamma_{m0}} = ",
                    this.ToStr(ctx.MaterialDesignFy, ConverterType.Stress),
                    this.StressUnitStr);
            }

            // The "where" list always explains f_yk, then only the factor matching the branch
            // above, so the symbols listed agree with the equation printed.
            eq.NewPlainHtml(exp.GetString("Where"), false);
            eq.AddNewExplanation(
                "f_{yk} = ",
                this.ToStr(ctx.MaterialFy, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("CharacteristicYieldStrength"));

            if ( ctx.IsDissipativeItem)
            {
                // The overstrength factor is printed as a plain ratio with no unit, and its label
                // carries a code reference looked up by key.
                eq.AddNewExplanation(
                    "\\gamma_{ov} = ",
                    this.ToStr(ctx.OverstrengthFactor, ConverterType.Ratio),
                    null,
                    this.GetExplanationWithCodeReference( exp.GetString("OverstrengthFactor"), "OverstrengthFactor"));
            } else
            {
                eq.AddNewExplanation(
                    "\\gamma_{m0} = ",
                    this.ToStr(ctx.MaterialSafetyFactor, ConverterType.Ratio),
                    null,
                    this.GetExplanationWithCodeReference( exp.GetString("PartialSafetyFactor"), "PartialSafetyFactor"));
            }

            eq.GetExplanations();
            eq.NewBlankLine();

            return eq.GetFormulasBlock();
        }

        /// <summary>
        /// Get the design values of steel for fire analysis in Formula.
        /// </summary>
        /// <param name="ctx"> Plate check data.</param>
        /// <returns> Formula displaying the calculation of the design values of steel for fire analysis.</returns>
        private string GetDesignValuesFormulasForFire(PlateCheckResData ctx)
        {
            // MaterialFy holds the already reduced yield strength at temperature, so dividing by
            // k_y recovers the ambient value. For example, 175 MPa / 0.7 = 250 MPa. A k_y of zero
            // gives Infinity or NaN under double division, with no exception.
            double fYStart = ctx.MaterialFy / ctx.ReductionFactorKyTheta;

            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(exp.GetString("DesignValuesUsedInAnalysis"));

            // These first two lines show the design strengths at temperature as stored in the
            // results. The factor-by-factor derivation follows under its own header.
            eq.NewEquation(
                "\\frac {f_{y}(T)} {\\gamma_{m0}} = ",
                this.ToStr(ctx.MaterialDesignFy, ConverterType.Stress),
                this.StressUnitStr);
            eq.NewEquation(
                "\\frac {f_{p}(T)} {\\gamma_{m0}} = ",
                this.ToStr(ctx.ProportionalLimit, ConverterType.Stress),
                this.StressUnitStr);

            eq.NewHeader(exp.GetString("PropertiesAtElevatedTemperaturesSteel"));

            // The value printed for f_y(T) is MaterialFy itself, which is why the ambient f_y in
            // the explanations has to come from fYStart.
            eq.NewEquation(
               "f_{y}(T) = k_{y} f_{y} = ",
               this.ToStr(ctx.MaterialFy, ConverterType.Stress),
               this.StressUnitStr);
            // f_p(T) is the only value computed here: k_p times the recovered ambient strength.
            // For example, k_p = 0.4 and f_y = 250 MPa give 100 MPa.
            eq.NewEquation(
               "f_{p}(T) = k_{p} f_{y} = ",
               this.ToStr(ctx.ReductionFactorKpTheta * fYStart, ConverterType.Stress),
               this.StressUnitStr);
            // E(T) is read directly from SlopeOfLinearElasticRange, while the ambient E below
            // comes from MaterialModulusOfElasticity.
            eq.NewEquation(
                "E(T) = k_{E} {E} = ",
                this.ToStr(ctx.SlopeOfLinearElasticRange, ConverterType.Stress),
                this.StressUnitStr);

            eq.NewPlainHtml(exp.GetString("Where"), false);
            // The explained f_y is the recovered ambient value, not MaterialFy, so it differs from
            // f_y(T) by the factor k_y.
            eq.AddNewExplanation(
                "f_{y} = ",
                this.ToStr(fYStart, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("CharacteristicYieldStrength"));
            eq.AddNewExplanation(
                "E = ",
                this.ToStr(ctx.MaterialModulusOfElasticity, ConverterType.Stress),
                this.StressUnitStr,
                exp.GetString("ModulusOfElasticity"));
            eq.AddNewExplanation(
                "k_{y} = ",
                this.ToStr(ctx.ReductionFactorKyTheta, ConverterType.Ratio),
                null,
                exp.GetString("ReductionFactorForYieldStrength"));
            eq.AddNewExplanation(
                "k_{p} = ",
                this.ToStr(ctx.ReductionFactorKpTheta, ConverterType.Ratio),
                null,
                exp.GetString("ReductionFactorForProportionalLimit"));
            eq.AddNewExplanation(
                "k_{E} = ",
                this.ToStr(ctx.ReductionFactorKETheta, ConverterType.Ratio),
                null,
                exp.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
            eq.AddNewExplanation(
                "\\gamma_{m0} = ",
                this.ToStr(ctx.MaterialSafetyFactor, ConverterType.Ratio),
                null,
                this.GetExplanationWithCodeReference(exp.GetString("PartialSafetyFactor"), "PartialSafetyFactor"));

            eq.GetExplanations();
            eq.NewBlankLine();

            return eq.GetFormulasBlock();
        }

        /// <summary>
        /// Get warning message in formula for high strength steel.
        /// </summary>
        /// <param name="ctx">Plate check data.</param>
        /// <returns>Warning formula.</returns>
        private string GetWarningMessageForHighStrengthHSS(PlateCheckResData ctx)
        {
            // The warning text comes wholly from the shared plate builder, which receives the
            // results, this generator and the provider; nothing here inspects the HSS values.
            CommonFormulasBuilderPlate formulasBuilderPlate = new CommonFormulasBuilderPlate(ctx, this, this.exp);

            return formulasBuilderPlate.GetWarningMessageForHighStrengthHSS();
        }
    }
}
