/*
 * Builds the HTML report section for a pre-tensioned bolt check under the CHN code from one bolt
 * result record. GetFormulas checks the record type and then appends three blocks in a fixed
 * order: tension, shear, and the tension–shear interaction. A detailing message follows only when
 * detailing failed. Each block writes its own header, its governing equation with a comparison
 * sign chosen from the unity value, and a "where" list of terms. All labels are read by key from
 * the shared explanations provider. The record's IsPreloadedForceTableValue flag chooses how the
 * tension resistance and the preload P are explained.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Formulas.CHN
{
    /// <summary>
    /// Formulas generator for pre-tensioned CHN bolt code checks.
    /// </summary>
    internal class PreBoltFormulasCHN : FormulasGenerator
    {
        /// <summary>
        /// Localized text source for every header, label and explanation in this class, looked up
        /// by string key; it is set once in the constructor.
        /// </summary>
        private IExplanationsResourceProvider explanationsResourceProvider;

        public PreBoltFormulasCHN(
            IExplanationsResourceProvider explanationsResourceProvider)
            : base()
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            // A null argument also fails this pattern, so null and any other result type both end
            // in ArgumentException rather than a partial report.
            if (results is not BoltCheckResData checkResData)
            {
                throw new System.ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            // The three blocks appear in the report in the order they are added, so tension comes
            // before shear and shear before the interaction check that uses both resistances.
            var texGenerator = new TexGenerator();
            texGenerator.AddCalculationDescription(GetBoltTensileResistanceFormula(checkResData));
            texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(checkResData));
            texGenerator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(checkResData));

            // The detailing block needs both a failed status and a non-null bolt detailing list;
            // if the status is failed but the list is null, the message is left out.
            if (!checkResData.IsDetailingStatusOK && checkResData.DetailingChecksBolt != null)
            {
                texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(
                    checkResData,
                    InitializeDetailingCodeReference(),
                    explanationsResourceProvider));
            }

            return texGenerator.GetHtmlContent();
        }

        /// <summary>
        /// Renders the tension check as resistance compared with the applied force, so the
        /// resistance sits on the left of the sign.
        /// </summary>
        private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
        {
            // With the resistance on the left, a passing unity shows ">=". For example,
            // UnityCheckTension 0.75 (force 75, resistance 100) gives "100 >= 75". A value of
            // exactly 1 still shows ">=", and 1.2 shows "<".
            string unitySign = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), CodeReferences.CHN.PreBoltTension);

            // With a tabulated preload, the resistance is written as a multiple of P and P is
            // listed. The area-based form in the other branch is not shown.
            if (ctx.IsPreloadedForceTableValue)
            {
                // The 0.8 factor is only part of the displayed formula text. The resistance value
                // printed after it comes from the record and is not computed here.
                formulasBlock.NewEquation(
                    "N^b_t =" + ToStr(0.8, true) + "\\cdot P =",
                    ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                    ForceUnitStr,
                    unitySign,
                    "N_t =",
                    ToStr(ctx.BoltTensionForce, ConverterType.Force),
                    ForceUnitStr);

                formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulasBlock.AddNewExplanation("N_t =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nt"));
                formulasBlock.AddNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Ntb"));
                formulasBlock.AddNewExplanation("P =", ToStr(ctx.BoltPreloadedForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("PreloadedForceCHN"));
            }
            else
            {
                formulasBlock.NewEquation(
                    "N^b_t = A_s \\cdot f^b_t =",
                    ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                    ForceUnitStr,
                    unitySign,
                    "N_t =",
                    ToStr(ctx.BoltTensionForce, ConverterType.Force),
                    ForceUnitStr);

                formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulasBlock.AddNewExplanation("N_t =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nt"));
                formulasBlock.AddNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Ntb"));

                // Derives the thread-reduced diameter d_e from the tensile area only to explain
                // A_s in the report. No checked value depends on it.
                var diameterAfterThreadTension = AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorCommon.GetConnectorDiameterReducedByThread(ctx.ConnectorTensileArea);
                
                string textAreaCalcFormula = FormulasBlock.GetNewFormula("A_s = \\frac{\\pi \\space \\cdot \\space d_e^2}{4}", explanationsResourceProvider.GetString("Where").ToLower());
                string textAreaCalcDeFormula = FormulasBlock.GetNewExplanation("d_e =", ToStr(diameterAfterThreadTension, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("de"), null, " ", true);
                // Builds a nested explanation: the A_s description, then a list holding the A_s
                // formula, with an inner list item giving the d_e value.
                string textExplanationText_CHN = explanationsResourceProvider.GetString("AsBolt") + FormulasBlock.UlWrapper(textAreaCalcFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(textAreaCalcDeFormula)));
                formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, textExplanationText_CHN, true);
                formulasBlock.AddNewExplanation("f^b_t =", ToStr(ctx.fbt_CHN, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("ftb"));
            }

            // Called after all explanation rows are added and before the block is read back with
            // GetFormulasBlock.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Renders the slip-resistance shear check. The resistance is shown as a product of hole
        /// factor k, slip coefficient μ and preload P against the shear force.
        /// </summary>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
        {
            // Same convention as the tension check: the resistance is on the left, so unity ≤ 1
            // shows ">=" and anything above 1 shows "<".
            string unitySign = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), CodeReferences.CHN.PreBoltShear);
            formulasBlock.NewEquation(
                "N^b_v =" + ToStr(0.9, true) + "\\cdot k \\cdot \\mu \\cdot P =",
                ToStr(ctx.BoltShearResistance, ConverterType.Force),
                ForceUnitStr,
                unitySign,
                "N_v =",
                ToStr(ctx.BoltShearForce, ConverterType.Force),
                ForceUnitStr);

            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulasBlock.AddNewExplanation("N_v =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nv"));
            formulasBlock.AddNewExplanation("N^b_v =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nvb"));
            formulasBlock.AddNewExplanation("k =", ToStr(ctx.PreBoltHoleFactor, ConverterType.Unitless), null, explanationsResourceProvider.GetString("PreBoltsK_CHN"));
            formulasBlock.AddNewExplanation("\\mu =", ToStr(ctx.SlipResistanceCoeff, ConverterType.Unitless), null, explanationsResourceProvider.GetString("SlipCoeffCHN"));

            // P is explained in one of two ways, matching the two forms used by the tension block.
            // A tabulated P is printed directly; otherwise it is shown as derived back from the
            // tension resistance.
            if (ctx.IsPreloadedForceTableValue)
            {
                formulasBlock.AddNewExplanation("P =", ToStr(ctx.BoltPreloadedForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("PreloadedForceCHN"));
            }
            else
            {
                // This shows P as N^b_t divided by the same 0.8 literal used in the tension
                // block's table form. For example, a tension resistance of 80 is displayed next to
                // a P of 100, both read from the record.
                string textPreloadedForceCalcFormula = FormulasBlock.GetNewFormula("P = \\frac{N^b_t}{" + ToStr(0.8, true) + "} =", explanationsResourceProvider.GetString("Where").ToLower());
                string textPreloadedForceCalcNtbbFormula = FormulasBlock.GetNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Ntb"), null, " ", true);
                string textPreloadedForceCalcExplanationText = explanationsResourceProvider.GetString("PreloadedForceCHN_NonTableValue") + FormulasBlock.UlWrapper(textPreloadedForceCalcFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(textPreloadedForceCalcNtbbFormula)));
                formulasBlock.AddNewExplanation("P =", ToStr(ctx.BoltPreloadedForce, ConverterType.Force), ForceUnitStr, textPreloadedForceCalcExplanationText, true);
            }

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Renders the combined check as the sum of the shear and tension ratios against 1. It uses
        /// the same force and resistance values listed in the two earlier blocks.
        /// </summary>
        private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
        {
            // The signs are reversed compared with the other two checks because the utilization is
            // on the left here. For example, 0.6 + 0.3 = 0.9 shows "<=", and 1.1 shows ">".
            string unitySign = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(explanationsResourceProvider.GetString("InterCheck"), CodeReferences.CHN.PreBoltInterTensShear);
            // The ratio and the limit 1 are printed with the unit-free ToStr overload, and every
            // unit argument is null.
            formulasBlock.NewEquation(
                "\\frac{N_v}{N^b_v} + \\frac{N_t}{N^b_t} =",
                ToStr(ctx.InteractionTensionShear, true),
                null,
                unitySign,
                null,
                ToStr(1, true),
                null);

            formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulasBlock.AddNewExplanation("N_v =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nv"));
            formulasBlock.AddNewExplanation("N_t =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nt"));
            formulasBlock.AddNewExplanation("N^b_v =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nvb"));
            formulasBlock.AddNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Ntb"));

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine(1);
            return formulasBlock.GetFormulasBlock();
        }
    }
}
