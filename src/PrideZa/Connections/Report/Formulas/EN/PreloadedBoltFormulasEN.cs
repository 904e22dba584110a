/*
 * Builds the HTML report fragment for a preloaded bolt checked under EN rules. GetFormulas checks
 * that the result is bolt data and then appends sections in order: tensile resistance, punching
 * resistance, slip resistance, the tension unity check and the shear unity check. A detailing
 * message follows when detailing fails and detail data exists. Static BoltFormulasEN helpers,
 * which receive this generator and both resource providers, supply the tension, punching and
 * tension-utilization sections. The slip and shear-utilization sections are built here.
 */
namespace PrideZa.Connections.Report.Formulas.EN
{
    using ConnectionBasicTypes;
    using SyneLin.Connections.Data;
    using ConModeler.ConnectionPlugIn;
    using Connections.PresentationLogic.Formulas;
    using ReportTools;
    using SteelCommon.PresentationLogic.CodeReferences;
    using System;

    /// <summary>
    /// Class containing the formulas generators and explanations for the check of the PreloadedBolt per EN codes (Eurocodes)
    /// </summary>
    public class PreloadedBoltFormulasEN : FormulasGenerator
    {
        /// <summary>
        /// Localized texts for the "Where" heading and for some symbol explanations.
        /// </summary>
        private Providers.IExplanationsResourceProvider explanationsResourceProvider;
        /// <summary>
        /// Localized check names and symbol labels, such as the slip check heading and the preload
        /// force.
        /// </summary>
        private Providers.ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreloadedBoltFormulasEN"/> class
        /// </summary>
        /// <param name="explanationsResourceProvider">The resource strings provider for explanations</param>
        /// <param name="checkResultDetailsResourceProvider">The resource strings provider for check result details</param>
        public PreloadedBoltFormulasEN(Providers.IExplanationsResourceProvider explanationsResourceProvider, Providers.ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
            this.checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
        }

        #region FormulaGenerationMethods
        /// <summary>
        /// Shows the slip resistance against the design shear force. The relation sign comes from
        /// the actual values: a resistance at least equal to the force gives &gt;=, otherwise &lt;.
        /// The resistance is precomputed; only the displayed formula depends on tension.
        /// </summary>
        private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
        {
            string rel = ctx.BoltShearResistance >= ctx.BoltShearForce ?
                FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(checkResultDetailsResourceProvider.GetString("SlipCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_3_9));

            // Tension below 1e-4 in base force units counts as none and gives the plain F_p,C
            // formula. Otherwise F_p,C is shown reduced by 0.8 F_t,Ed; for example, F_p,C 100 kN
            // with F_t,Ed 20 kN gives 84 kN in the bracket.
            bool noTension = ctx.BoltTensionForce < Math.Pow(10, -4);
            if (noTension)
            {
                fb.NewEquation(@"F_{s,Rd} = \frac{k_s \space n \space \mu}{ \gamma_{M3}} F_{p,C} = ",
                     ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr,
                     rel,
                     @"F_{v,Ed} = ",
                     ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
            }
            else
            {
                fb.NewEquation(@"F_{s,Rd} = \frac{k_s \space n \space \mu (F_{p,C} - " + ToStr(0.8, true) + @" F_{t,ED})}{ \gamma_{M3}} = ",
                     ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr,
                     rel,
                     @"F_{v,Ed} = ",
                     ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
            }

            fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            fb.NewBlankLine();

            fb.AddNewExplanation(@"k_s = ", ToStr(ctx.Ks_EN), null, checkResultDetailsResourceProvider.GetString("k_s"));
            // The friction-surface count is printed with ToString and an empty unit instead of
            // going through the numeric formatter.
            fb.AddNewExplanation(@"n = ", ctx.NumberOfFrictionSurfaces.ToString(), string.Empty, explanationsResourceProvider.GetString("NumberOfFrictionSurfaces"));
            fb.AddNewExplanation(@"\mu = ", ToStr(ctx.SlipResistanceCoeff), null, explanationsResourceProvider.GetString("SlipResistanceCoeff"));
            fb.AddNewExplanation(@"F_{p,C} = ", ToStr(ctx.BoltPreloadingForce, ConverterType.Force), ForceUnitStr, checkResultDetailsResourceProvider.GetString("PreloadForce"));

            // F_t,Ed is explained only when it appears in the equation above.
            if (!noTension)
            {
                fb.AddNewExplanation(@"F_{t,Ed} = ", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, checkResultDetailsResourceProvider.GetString("BoltTensionForce"));
            }

            fb.AddNewExplanation(@"\gamma_{M3} = ", ToStr(ctx.Gamma_M3_EN), null, checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            fb.GetExplanations();

            fb.NewBlankLine();
            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// The relation to 1 comes from the precomputed utilization: 0.95 shows &lt;=, while 1.02
        /// shows &gt;.
        /// </summary>
        private string GetUnityCheckShear(BoltCheckResData ctx)
        {
            string rel = ctx.UnityCheckShear <= 1 ?
               FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(checkResultDetailsResourceProvider.GetString("UtilShear"));
            fb.NewEquation(@"\frac{F_{v,Ed}}{F_{s,Rd}} = ", ToStr(ctx.UnityCheckShear),
                 null,
                 rel,
                 null, ToStr(1, true), null);
            fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            fb.NewBlankLine();
            fb.AddNewExplanation(@"F_{v,Ed} =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr, checkResultDetailsResourceProvider.GetString("BoltShearForce"));
            fb.AddNewExplanation(@"F_{s,Rd} =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, checkResultDetailsResourceProvider.GetString("SlipResistance"));
            fb.GetExplanations();
            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Generates the formula html content for given type of check result
        /// </summary>
        /// <param name="results">The result of type <see cref="BoltCheckResData"/></param>
        /// <returns>The html content in a format of a single div element.</returns>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any other result type is rejected with ArgumentException instead of being rendered.
            if (!(results is BoltCheckResData ctx))
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            TexGenerator tb = new TexGenerator();

            // The order of these additions sets the order of sections in the report.
            tb.AddCalculationDescription(BoltFormulasEN
                .BoltTensileResistanceFormula(ctx, this, explanationsResourceProvider,
                    checkResultDetailsResourceProvider));

            tb.AddCalculationDescription(BoltFormulasEN.BoltPunchingResistanceFormula(ctx, this,
                explanationsResourceProvider, checkResultDetailsResourceProvider));

            tb.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));

            tb.AddCalculationDescription(BoltFormulasEN.UnityCheckTension(ctx, this, explanationsResourceProvider, checkResultDetailsResourceProvider));

            tb.AddCalculationDescription(GetUnityCheckShear(ctx));

            // A failed detailing status alone adds nothing; the detail checks must also be
            // non-null.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
            {
                tb.AddCalculationDescription(FormulaHelpers.DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
            }

            return tb.GetHtmlContent();
        }

        #endregion
    }
}
