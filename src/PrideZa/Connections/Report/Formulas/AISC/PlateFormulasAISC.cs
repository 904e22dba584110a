/*
 * Produces the HTML report section for a plate check under AISC. The LRFD or ASD formula generator
 * is chosen once, at construction, from the steel code edition. GetFormulas is the entry point: it
 * checks that it received plate results and optionally puts a high-strength hollow-section warning
 * or error first. It then appends either the fire design values or the ordinary design yield
 * strength block. The delegated generators receive this instance as their IFormulaStringUtil, so
 * unit conversion, unit labels and code references come from this class.
 */
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using GALVENO.StructModel.CodeEditions;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Provider for Plate formulas for AISC 360-16 and AISC 360-22
    /// </summary>
    public class PlateFormulasAISC : FormulasGenerator
    {
        public readonly IExplanationsResourceProvider explanationsResourceProvider;
        /// <summary>
        /// Set only in the constructor, and every later formula call goes through it. The edition
        /// therefore fixes LRFD versus ASD output for the lifetime of this instance.
        /// </summary>
        private IPlatesFormulasGeneratorAISC PlateFormulasGenerator { get; set; }


        /// <inheritdoc cref="PlateFormulasAISC"/>>
        public PlateFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider, ICodeEditionData codeEditionData)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;

            // An edition that is neither LRFD nor ASD stops construction with
            // InvalidOperationException, so no instance exists without a generator.
            if (codeEditionData.SteelEdition.IsLRFD())
            {
                PlateFormulasGenerator = new PlateFormulasLRFD(explanationsResourceProvider);
            }
            else if (codeEditionData.SteelEdition.IsASD())
            {
                PlateFormulasGenerator = new PlateFormulasASD(explanationsResourceProvider);
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        private string GetDesignYieldStrengthFormula(PlateCheckResData plateResults)
        {
            return PlateFormulasGenerator.GetDesignYieldStrengthFormula(plateResults, this);
        }

        /// <summary>
        /// Get formula list as HTML string for Plate component
        /// </summary>
        private string GetDesignValuesFormulasForFire(PlateCheckResData plateResults)
        {
            return PlateFormulasGenerator.GetDesignValuesFormulasForFire(plateResults, this);
        }

        /// <summary>
        /// Get warning or error about the yield strength limit of high strength steel for hollow sections
        /// </summary>
        private string GetWarningMessageForHighStrengthHSS(PlateCheckResData plateResults)
        {
            FormulasBlock fg = new FormulasBlock();
            fg.NewHeader(explanationsResourceProvider.GetString("HollowSectionReduction"), null);

            string hssReference = CodeReferenceProvider.GetCommon(ReferenceCommon.HSS_YieldStrengthLimit);
            string materialReference = CodeReferenceProvider.GetSteel(ReferenceSteel.AISC_Material);

            // The 52 ksi limit only appears in the message text. The choice between warning and
            // error below is made against the 700 MPa hollow-section limit alone.
            const double yieldStrengthLimit = 3.5852737856e+08; // 52 ksi in Pa
            const double yieldStrengthLimitHSS = 7e+08; // 700 MPa in Pa

            string cfStr = ToStr(plateResults.Cf);
            string material = ToStr(plateResults.MaterialFyWithoutReduction, ConverterType.Stress) + " " + StressUnitStr;
            string materialYieldStressLimitStr = ToStr(yieldStrengthLimit, ConverterType.Stress) + " " + StressUnitStr;
            string materialYieldStressLimitHSSStr = ToStr(yieldStrengthLimitHSS, ConverterType.Stress) + " " + StressUnitStr;

            // Message text
            string materialLimitText = string.Format(explanationsResourceProvider.GetString("OnlyMaterialsWithYieldStrengthBelowLimitArePermitted"), materialReference, materialYieldStressLimitStr);
            string hssLimitText = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthShouldNotExceed"), hssReference, materialYieldStressLimitHSSStr);
            string reducedByFactorText = string.Format(explanationsResourceProvider.GetString("YieldStrengthIsReducedByFactor"), material, cfStr);
            string hssReducedByFactorText = string.Format(explanationsResourceProvider.GetString("HSSYieldStrengthIsReducedByFactor"), hssReference, material, cfStr);

            StringBuilder message = new StringBuilder();

            // Only reduction factors exactly equal to 0.9, 0.86 or 0.8 are handled. Any other Cf,
            // including 0 or 1, throws NotImplementedException. A result flagged with
            // IsHSSReduction but carrying another factor therefore ends GetFormulas with that
            // exception.
            if (plateResults.Cf == 0.9 || plateResults.Cf == 0.86 || plateResults.Cf == 0.8)
            {
                // The comparison uses the unreduced yield strength in Pa. At 690 MPa (6.9e8) the
                // message is a warning with the hollow-section reduction text. At 750 MPa (7.5e8)
                // it is an error listing both limits, the plain reduction text and the prohibition
                // note. Exactly 700 MPa still gives a warning.
                if (plateResults.MaterialFyWithoutReduction <= yieldStrengthLimitHSS)
                {
                    message.Append(explanationsResourceProvider.GetString("Warning") + ": ");
                    message.Append(materialLimitText);
                    message.Append(" " + hssReducedByFactorText);
                }
                else
                {
                    message.Append(explanationsResourceProvider.GetString("Error") + ": ");
                    message.Append(materialLimitText);
                    message.Append(" " + hssLimitText);
                    message.Append(" " + reducedByFactorText);
                    message.Append(" " + explanationsResourceProvider.GetString("CodesProhibitVeryHighStrengthSteelForHSS"));
                }
            }
            else
            {
                throw new NotImplementedException();
            }
            fg.NewPlainHtml(message.ToString(), false, EquationPart.Plain, "div");

            fg.NewBlankLine();
            return fg.GetFormulasBlock();
        }

        /// <inheritdoc/>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any result type other than PlateCheckResData is rejected with ArgumentException
            // before anything is written.
            if (results is not PlateCheckResData plateResults)
            {
                throw new ArgumentException("Expected PlateCheckResData", nameof(results));
            }

            TexGenerator fg = new TexGenerator();
            // The hollow-section message is added first, so it precedes the design values in the
            // output.
            if (plateResults.IsHSSReduction)
                fg.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(plateResults));
            // Fire analysis replaces the ordinary design yield block, so exactly one of the two is
            // added after the optional warning.
            if (plateResults.IsAnalysisTypeFIR)
                fg.AddCalculationDescription(GetDesignValuesFormulasForFire(plateResults));
            else
                fg.AddCalculationDescription(GetDesignYieldStrengthFormula(plateResults));

            return fg.GetHtmlContent();
        }
    }
}
