/*
 * Produces the report text for a preloaded bolt check under IS. GetFormulas accepts only bolt
 * check results and always emits three blocks in fixed order: tension resistance, shear (slip)
 * resistance, then tension–shear interaction. A detailing message is added last when detailing
 * failed. Each builder reads stored values from the results, formats them with ToStr and the unit
 * strings, and takes labels from the provider set at construction. Headers carry code references
 * from the statically imported IS table. Each headline's comparison sign is chosen from the
 * matching unity check, so the printed relation follows the stored outcome.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using static PrideZa.SteelCommon.Translations.CodeReferences.IS;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Formulas.IS
{
    /// <summary>
    /// The bolt formulas.
    /// </summary>
    public class PreBoltFormulasIS : FormulasGenerator
    {
        /// <summary>
        /// Provider of explanations
        /// </summary>
        private IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Constructor with explanations
        /// </summary>
        /// <param name="explanationsResourceProvider"> Provider of explanations</param>
        public PreBoltFormulasIS(IExplanationsResourceProvider explanationsResourceProvider)
        {
            // The provider is stored without a null check and is shared by all three builders and
            // the detailing message factory.
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <summary>
        /// Creates the formulas that explain the calculus.
        /// </summary>
        /// <param name="results">Bolt check data.</param>
        /// <returns>Calculus formulas descriptions.</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any result type other than BoltCheckResData, or null, fails the cast and raises an
            // ArgumentException before any output is built.
            BoltCheckResData ctx = results as BoltCheckResData;
            if (ctx == null)
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            // The three blocks below are added unconditionally and in this order, so the
            // interaction block always follows the two resistances it refers to.
            TexGenerator generator = new TexGenerator();

            // Tension formula
            generator.AddCalculationDescription(this.GetBoltTensileResistanceFormula(ctx));
            // Shear formula
            generator.AddCalculationDescription(this.GetBoltShearResistanceFormula(ctx));
            // Interaction shear and tension formula
            generator.AddCalculationDescription(this.GetInteractionTensionShearResistanceFormula(ctx));           

            // Both conditions must hold: a failed status with no bolt detailing data adds nothing,
            // and detailing data is ignored while the status is OK. The factory also gets the
            // detailing code references built by InitializeDetailingCodeReference.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
            {
                generator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, this.InitializeDetailingCodeReference(), this.explanationsResourceProvider));
            }

            return generator.GetHtmlContent();            
        }

        /// <summary>
        /// Get the bolt tensile resistance formula.
        /// </summary>
        /// <param name="ctx"> Bolt check data.</param>
        /// <returns> Calculus formula description.</returns>
        private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
        {
            // The headline puts resistance on the left and force on the right, so a passing check
            // shows "≥". A unity check of 0.8, or exactly 1, prints T_df ≥ T_f. A value of 1.2
            // prints "<".
            string comp = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(explanationsResourceProvider.GetString("TensionCheck"), PreBoltTension);

            // Both numbers are read from the results; the fraction in the text describes how T_df
            // relates to T_nf but is not evaluated here.
            eq.NewEquation(
                "T_{df} = \\dfrac{T_{nf}}{\\gamma_{mf}} =",
                this.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                this.ForceUnitStr,
                comp,
                "T_f =",
                this.ToStr(ctx.BoltTensionForce, ConverterType.Force),
                this.ForceUnitStr);

            eq.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            // The 0.9 coefficient only appears in the formula text via ToStr. The printed value is
            // the stored Tnf_IS, so editing this constant changes the report wording and not the
            // number.
            eq.AddNewExplanation(
                "T_{nf} = \\text{min} \\left( " + this.ToStr(0.9, true) + "\\cdot f_{ub} \\, A_n, \\: f_{yb} \\, A_s \\, \\dfrac{\\gamma_{mf}}{\\gamma_{m0}} \\right) =",
                this.ToStr(ctx.Tnf_IS, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("NomTensCapacityFrictionBolt"));
            eq.AddNewExplanation(
                "f_{ub} =",
                this.ToStr(ctx.ConnectorFu, ConverterType.Stress),
                this.StressUnitStr,
                explanationsResourceProvider.GetString("UltTensStrengthBolt"));
            eq.AddNewExplanation(
                "f_{yb} =",
                this.ToStr(ctx.ConnectorFy, ConverterType.Stress),
                this.StressUnitStr,
                explanationsResourceProvider.GetString("YieldStrengthBolt"));
            // A_n and A_s are separate inputs: the net tensile stress area feeds the
            // ultimate-strength term and the shank area feeds the yield term of the min
            // expression.
            eq.AddNewExplanation(
                "A_n =",
                this.ToStr(ctx.ConnectorTensileArea, ConverterType.Area),
                this.AreaUnitStr,
                explanationsResourceProvider.GetString("NetTensStressAreaBolt"));
            eq.AddNewExplanation(
                "A_s =",
                this.ToStr(ctx.ConnectorGrossArea, ConverterType.Area),
                this.AreaUnitStr,
                explanationsResourceProvider.GetString("CrossSectionAreaShank"));
            eq.AddNewExplanation(
                "\\gamma_{mf} =",
                this.ToStr(ctx.GammaMf_IS, ConverterType.Ratio),
                null,
                explanationsResourceProvider.GetString("PartSafetyFactFrictionBolt"));
            eq.AddNewExplanation(
                "\\gamma_{m0} =",
                this.ToStr(ctx.GammaM0_IS, ConverterType.Ratio),
                null,
                explanationsResourceProvider.GetString("PartSafetyFactorResYield"));

            eq.GetExplanations();
            eq.NewBlankLine();

            return eq.GetFormulasBlock();
        }

        /// <summary>
        /// Get the bolt shear resistance formula.
        /// </summary>
        /// <param name="ctx"> Bolt check data.</param>
        /// <returns> Calculus formula description.</returns>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
        {
            // The same sign rule as the tension block applies: a unity check up to 1 prints "≥"
            // between V_dsf and V_sf, and anything above prints "<".
            string comp = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), PreBoltShear);

            eq.NewEquation(
                "V_{dsf} = \\dfrac{V_{nsf}}{\\gamma_{mf}} =",
                this.ToStr(ctx.BoltShearResistance, ConverterType.Force),
                this.ForceUnitStr,
                comp,
                "V_{sf} =",
                this.ToStr(ctx.BoltShearForce, ConverterType.Force),
                this.ForceUnitStr);

            eq.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            // The product shown for V_nsf is descriptive only; the value is the stored Vnsf_IS,
            // and each factor is then listed separately.
            eq.AddNewExplanation(
                "V_{nsf} = \\mu_f \\cdot n_e \\cdot K_h \\cdot F_0 =",
                this.ToStr(ctx.Vnsf_IS, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("NomShearCapacityBolt"));
            eq.AddNewExplanation(
                "\\mu_f =",
                this.ToStr(ctx.SlipResistanceCoeff, ConverterType.Ratio),
                null,
                explanationsResourceProvider.GetString("CoeffFriction"));
            // n_e is always shown as 1, formatted without the flag used for other constants, and
            // is not read from the results.
            eq.AddNewExplanation(
                "n_e =",
                this.ToStr(1, false),
                null,
                explanationsResourceProvider.GetString("neSlip_IS"));
            eq.AddNewExplanation(
                "K_h =",
                this.ToStr(ctx.PreBoltHoleFactor, ConverterType.Ratio),
                null,
                explanationsResourceProvider.GetString("Kh_IS"));

            // F_0 gets a nested explanation. This outer item shows its defining formula followed
            // by a lower-case "where".
            string outerList = FormulasBlock.GetNewFormula(
                "F_0 = A_n \\cdot f_0",
                this.explanationsResourceProvider.GetString("Where").ToLower());

            string innerList1 = FormulasBlock.GetNewExplanation(
                "A_n =",
                this.ToStr(ctx.ConnectorTensileArea, ConverterType.Area),
                this.AreaUnitStr,
                explanationsResourceProvider.GetString("NetTensStressAreaBolt"),
                null,
                " ");

            // As with 0.9 above, the 0.7 factor is text only. The printed proof stress is
            // PreloadingForceProofStress as stored in the results.
            string innerList2Line1 = FormulasBlock.GetNewExplanation(
                "f_0 = " + this.ToStr(0.7, true) + "\\cdot f_{ub} =",
                this.ToStr(ctx.PreloadingForceProofStress, ConverterType.Stress),
                this.StressUnitStr,
                explanationsResourceProvider.GetString("ProofStress"),
                null,
                " ");
            string innerList2Line2 = FormulasBlock.GetNewExplanation(
                "f_{ub} =",
                this.ToStr(ctx.ConnectorFu, ConverterType.Stress),
                this.StressUnitStr,
                explanationsResourceProvider.GetString("UltTensStrengthBolt"),
                null,
                " ");

            // The three inner explanations are concatenated in display order and wrapped in one
            // list, which is then placed inside an item of the outer list.
            string innerList = FormulasBlock.UlWrapper(
                                   innerList1 +
                                   innerList2Line1 +
                                   innerList2Line2);

            // The label for F_0 is the localised text followed by the outer list containing the
            // formula line and the nested inner list. The value shown is the stored
            // BoltPreloadedForce.
            eq.AddNewExplanation(
                "F_0 =",
                this.ToStr(ctx.BoltPreloadedForce, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("F0_IS") +
                FormulasBlock.UlWrapper(
                    outerList +
                    FormulasBlock.LiWrapper(innerList)),
                true);

            eq.AddNewExplanation(
                "\\gamma_{mf} =",
                this.ToStr(ctx.GammaMf_IS, ConverterType.Ratio),
                null,
                explanationsResourceProvider.GetString("PartSafetyFactFrictionBolt"));

            eq.GetExplanations();
            eq.NewBlankLine();

            return eq.GetFormulasBlock();
        }

        /// <summary>
        /// Get the interaction shear and tension resistance formula.
        /// </summary>
        /// <param name="ctx">Bolt check data.</param>
        /// <returns>Calculus formula description.</returns>
        private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
        {
            // Here the computed ratio is on the left and 1 on the right, so the signs flip
            // relative to the resistance blocks. A value up to 1 prints "≤", and above 1 prints
            // ">".
            string comp = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock eq = new FormulasBlock();

            eq.NewHeader(explanationsResourceProvider.GetString("InterCheck"), PreBoltInterTensShear);

            // For example, V_sf/V_df = 0.6 and T_f/T_df = 0.7 give 0.36 + 0.49 = 0.85 ≤ 1. The
            // printed value is the stored InteractionTensionShear, not recomputed from the four
            // terms.
            eq.NewEquation(
                "\\left(\\dfrac{V_{sf}}{V_{df}}\\right)^2 + \\left(\\dfrac{T_f}{T_{df}}\\right)^2 =",
                this.ToStr(ctx.InteractionTensionShear, ConverterType.Ratio),
                null,
                comp,
                null,
                this.ToStr(1, true));

            eq.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            // The four explained quantities reuse the same result properties as the tension and
            // shear blocks, so all three blocks print identical forces and resistances.
            eq.AddNewExplanation(
                "V_{sf} =",
                this.ToStr(ctx.BoltShearForce, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("AppliedFactShearDesignLoad"));
            eq.AddNewExplanation(
                "V_{df} =",
                this.ToStr(ctx.BoltShearResistance, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("DesignShearStrength"));
            eq.AddNewExplanation(
                "T_f =",
                this.ToStr(ctx.BoltTensionForce, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("ExtAppliedFactTensDesignLoad"));
            eq.AddNewExplanation(
                "T_{df} =",
                this.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                this.ForceUnitStr,
                explanationsResourceProvider.GetString("DesignTensStrength"));

            eq.GetExplanations();
            eq.NewBlankLine();

            return eq.GetFormulasBlock();
        }
    }
}
