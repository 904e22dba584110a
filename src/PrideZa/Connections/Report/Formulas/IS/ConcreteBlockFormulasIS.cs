/*
 * Turns a concrete block check result into HTML report text that compares the bearing stress under
 * a base plate with the concrete bearing strength. GetFormulas casts the input, picks one of two
 * private builders and passes the single string it returns to a TexGenerator. Each builder fills a
 * FormulasBlock in a fixed order: header, zero-area guard, main equation, a "Where" line, flat
 * explanations, nested sub-formula explanations, then rendering and a blank line. The only field
 * is the explanations provider, which is set in the constructor and supplies every label both
 * builders print.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.FormulaHelpers;

namespace PrideZa.Connections.Report.Formulas.IS
{
    /// <summary>
    /// Builds the concrete bearing check under a base plate, using either the IS 456 or the IS 800
    /// method according to CrtCompCheckIS.
    /// </summary>
    public class ConcreteBlockFormulasIS : FormulasGenerator
    {
        /// <summary>
        /// Assigned only in the constructor and never checked for null, so a null provider fails at
        /// the first GetString call when a header is built.
        /// </summary>
        private IExplanationsResourceProvider explanationsProvider;

        public ConcreteBlockFormulasIS(IExplanationsResourceProvider explanationsResourceProvider)
        {
            explanationsProvider = explanationsResourceProvider;
        }

        /// <summary>
        /// Any result type other than a concrete block result, including null, throws
        /// ArgumentException.
        /// </summary>
        public override string GetFormulas(IBaseCheckResData results)
        {
            var casted = results as ConModeler.ConnectionPlugIn.ConcreteBlockCheckResData;

            if (casted == null)
            {
                throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));
            }

            // Only one calculation description is added, so the output holds either one equation
            // block or one zero-area note, never both methods.
            var generator = new TexGenerator();
            // Any value other than IS456 falls through to the IS 800 method.
            generator.AddCalculationDescription(casted.CrtCompCheckIS == CrtCompCheckIS.IS456
                ? GetConcreteBlockCompressiveResistanceFormula_IS456_Cl34_4(casted)
                : GetConcreteBlockCompressiveResistanceFormula_IS800_Cl7_4(casted));
            return generator.GetHtmlContent();
        }

        private string GetConcreteBlockCompressiveResistanceFormula_IS456_Cl34_4(ConModeler.ConnectionPlugIn.ConcreteBlockCheckResData ctx)
        {
            // Here the stress is compared against the strength, so a satisfied check prints "<=".
            var relation = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var block = new FormulasBlock();
            // The header goes in before the zero-area guard, so the block handed to the note
            // helper already carries the heading and code reference.
            block.NewHeader(explanationsProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.IS.CrtBlockCompRes_IS456_Cl7_34_4);
            // When a stress area is zero no equation is produced; a note is returned in its place,
            // which also avoids dividing by that area.
            if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
            {
                return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(block, explanationsProvider);
            }
            // The printed relation symbol depends only on UnityCheckStress, not on a comparison of
            // the two printed numbers, so rounding of the shown values cannot flip it.
            block.NewEquation(@"\sigma_c = \dfrac{N_c}{A_2} =",
                              ToStr(ctx.AverageStress, ConverterType.stresses),
                              StressUnitStr,
                              relation,
                              @"\omega =",
                              ToStr(ctx.CrtBearingStrength, ConverterType.stresses),
                              StressUnitStr);

            block.NewPlainHtml(explanationsProvider.GetString("Where"));
            block.AddNewExplanation("N_c =", ToStr(ctx.Nsd, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("CompressiveForce"));
            // A_2 is the denominator of σ_c and comes from Aeff2; A_1 appears only inside the ω
            // sub-formula and comes from Aeff.
            block.AddNewExplanation("A_2 =", ToStr(ctx.Aeff2, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("A2_IS"));

            // The square-root enhancement is capped at 2. For example, A1/A2 = 9 gives min(3, 2) =
            // 2, so omega = 0.45 · f_ck · 2.
            var omegaBody = FormulasBlock.GetNewFormula(@"\omega =" + ToStr(0.45, true) + @"\cdot f_{ck} \cdot \text{ min} \{ \sqrt{\dfrac{ A_1} { A_2} }, 2 \}", explanationsProvider.GetString("Where").ToLower());

            // The trailing " " argument and the null before it match the other nested terms, which
            // are rendered inside the ω explanation rather than as top-level lines.
            var fckg = FormulasBlock.GetNewExplanation("f_{ck} =", ToStr(ctx.Fck, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("fck_IS"), null, " ");

            var aoneg = FormulasBlock.GetNewExplanation("A_1 =", ToStr(ctx.Aeff, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("A1_IS"), null, " ");
            // Nesting order is label, then a list holding the ω formula and one item with an inner
            // list of the f_ck and A_1 terms; allowMultipleLines on the next line lets this markup
            // span lines.
            var omegaCrlExp = explanationsProvider.GetString("CrtBearingRes_IS") + FormulasBlock.UlWrapper(omegaBody + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fckg + aoneg)));
            block.AddNewExplanation(@"\omega =", ToStr(ctx.CrtBearingStrength, ConverterType.stresses), StressUnitStr, omegaCrlExp, allowMultipleLines: true);

            // Called after every AddNewExplanation above, including the multi-line ω entry, so
            // that each entry is rendered in the order it was added.
            block.GetExplanations();
            block.NewBlankLine();

            return block.GetFormulasBlock();
        }

        /// <summary>
        /// The IS 800 method uses the effective area A_eff and a fixed strength of 0.6 · f_ck, with
        /// no area-ratio enhancement.
        /// </summary>
        private string GetConcreteBlockCompressiveResistanceFormula_IS800_Cl7_4(ConModeler.ConnectionPlugIn.ConcreteBlockCheckResData ctx)
        {
            // As in the IS 456 builder, the symbol is taken from UnityCheckStress alone, and a
            // value of exactly 1 still prints "<=".
            var relation = ctx.UnityCheckStress <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var block = new FormulasBlock();
            block.NewHeader(explanationsProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.IS.CrtBlockCompRes_IS800_Cl7_4);
            // Uses the same zero-area check as IS 456, but returns the note worded for a zero
            // effective area.
            if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
            {
                return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroEffectiveArea(block, explanationsProvider);
            }
            // The denominator here is A_eff, not A_2, so the stress reported by AverageStress is
            // labelled against the effective area of this method.
            block.NewEquation(@"\sigma_c = \dfrac{N_c}{A_{eff}} =",
                              ToStr(ctx.AverageStress, ConverterType.stresses),
                              StressUnitStr,
                              relation,
                              @"\omega =",
                              ToStr(ctx.CrtBearingStrength, ConverterType.stresses),
                              StressUnitStr);

            block.NewPlainHtml(explanationsProvider.GetString("Where"));
            block.AddNewExplanation("N_c =", ToStr(ctx.Nsd, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("CompressiveForce"));
            // A_eff shows ctx.Aeff, the same property the IS 456 builder labels as A_1, while
            // Aeff2 is not printed in this method.
            block.AddNewExplanation(@"A_{eff} =", ToStr(ctx.Aeff, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("Aeff_IS"));

            // Example: f_ck = 25 gives ω = 0.6 · 25 = 15, with no cap or area ratio involved.
            var omegaBody = FormulasBlock.GetNewFormula(@"\omega =" + ToStr(0.6, true) + @"\cdot f_{ck}", explanationsProvider.GetString("Where").ToLower());

            var fckg = FormulasBlock.GetNewExplanation("f_{ck} =", ToStr(ctx.Fck, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("fck_IS"), null, " ");

            var omegaCrlExp = explanationsProvider.GetString("CrtBearingRes_IS") + FormulasBlock.UlWrapper(omegaBody + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fckg)));
            block.AddNewExplanation(@"\omega =", ToStr(ctx.CrtBearingStrength, ConverterType.stresses), StressUnitStr, omegaCrlExp, allowMultipleLines: true);

            // The offset c sets how far the effective area extends beyond the plate. Example: t_s
            // = 20, f_y = 250, f_ck = 25, γ_m0 = 1.1 gives c = 20 · √(250 / 41.25) ≈ 49.2.
            var cFormula = FormulasBlock.GetNewFormula(@"c = t_s \cdot \sqrt{\dfrac{f_y}{" + ToStr(1.5, true) + @"\cdot f_{ck} \cdot \gamma_{m0}}}", explanationsProvider.GetString("Where").ToLower());
            var tSExp = FormulasBlock.GetNewExplanation(@"t_s =", ToStr(ctx.BasePlateThickness, ConverterType.thicknesses), ThicknessUnitStr, explanationsProvider.GetString("BasePlateTh"), null, " ");
            var fYExp = FormulasBlock.GetNewExplanation(@"f_y =", ToStr(ctx.BasePlateFy, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("fyColumnBase_IS"), null, " ");
            // f_ck is not listed again among these terms because it is already defined in the ω
            // entry above.
            var gammaM0Exp = FormulasBlock.GetNewExplanation(@"\gamma_{m0} =", ToStr(ctx.GammaM0_IS, ConverterType.factors), null, explanationsProvider.GetString("PartSafetyFactorResYield"), null, " ");

            // Uses the same nested list layout as ω: label, the c formula, then an inner list of
            // t_s, f_y and γ_m0.
            var cExp = explanationsProvider.GetString("EffectiveAreaOverlap") + FormulasBlock.UlWrapper(cFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(tSExp + fYExp + gammaM0Exp)));
            // The offset c is converted with ConverterType.forces yet labelled with the length
            // unit, as the bolt edge and pitch distances are.
            block.AddNewExplanation(@"c =", ToStr(ctx.EffAreaOffset, ConverterType.forces), LengthUnitStr, cExp, allowMultipleLines: true);

            block.GetExplanations();
            block.NewBlankLine();

            return block.GetFormulasBlock();
        }
    }
}
