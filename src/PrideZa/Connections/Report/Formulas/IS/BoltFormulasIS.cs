/*
 * Builds the HTML report of the IS bolt checks for one bolt result. GetFormulas casts the result
 * data and asks one private method per check for its markup. Each of those methods fills a
 * FormulasBlock with a header, a main equation comparing the precomputed resistance with the
 * force, and explanations of every symbol. Each method returns its markup, and the sections are
 * appended to a TexGenerator in a fixed order. Placeholder tokens written into some equation
 * strings are later replaced, or removed, depending on which optional factors apply. An optional
 * fire note, detailing message and bending warning are placed around these sections.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Formulas.IS
{
    /// <summary>
    /// Report generator for bolt results; all captions come from the two resource providers given
    /// at construction, and all numbers are read from the result object rather than computed here.
    /// </summary>
    public class BoltFormulasIS : FormulasGenerator
    {
        /// <summary>
        /// Source of the headers, explanation texts and the "Where" label used throughout the
        /// formula blocks.
        /// </summary>
        private IExplanationsResourceProvider explanationsProvider;
        /// <summary>
        /// Used only to fetch the warning text for bolts in bending.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksProvider;

        /// <summary>
        /// Stores both providers as given; nothing is validated here, so a missing provider only
        /// shows up when its first string is requested.
        /// </summary>
        public BoltFormulasIS(IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
        {
            explanationsProvider = explanationsResourceProvider;
            connectionChecksProvider = connectionChecksResourceProvider;
        }

        public override string GetFormulas(IBaseCheckResData results)
        {
            // The `as` cast yields null for any other result type, so the check below reports a
            // wrong input as an ArgumentException instead of failing later on a member access.
            var casted = results as ConModeler.ConnectionPlugIn.BoltCheckResData;

            if (casted == null)
            {
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            var generator = new TexGenerator();

            // Added before the check sections so the fire note is printed at the top of the
            // report.
            if (casted.FireDesign)
            {
                generator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(casted, this, explanationsProvider));
            }

            // The sections appear in this order: tension, shear, bearing, then the tension–shear
            // interaction.
            generator.AddCalculationDescription(GetBoltTensileResistanceFormula(casted));
            generator.AddCalculationDescription(GetBoltShearResistanceFormula(casted));
            generator.AddCalculationDescription(GetBoltBearingResistanceFormula(casted));
            generator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(casted));

            // A detailing message is added only when detailing failed and detailing data exists; a
            // failed status with null detailing data adds nothing.
            if (!casted.IsDetailingStatusOK && casted.DetailingChecksBolt != null)
            {
                generator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(casted, InitializeDetailingCodeReference(), explanationsProvider));
            }

            // Runs after all sections are added so the collected warnings can be placed ahead of
            // them; an empty list comes from GetFailingInfo when the bolt is not in bending.
            InsertFailingInfoBeforeFormulas(GetFailingInfo(casted), generator);

            return generator.GetHtmlContent();
        }

        private string GetBoltTensileResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            // The equation reads resistance against force, so a unity check up to 1 prints "≥" and
            // anything above prints "<"; a unity check of exactly 1.0 still shows "≥".
            var relation = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var block = new FormulasBlock();
            block.NewHeader(explanationsProvider.GetString("TensionCheck"), CodeReferences.IS.BoltTension);
            // Arguments are the formula text, the resistance value and unit, the relation, then
            // the label, value and unit of the acting force.
            block.NewEquation(@"T_{db} = \dfrac{T_{nb}}{\gamma_{mb}} =",
                              ToStr(ctx.BoltTensionResistance, ConverterType.force3),
                              ForceUnitStr,
                              relation,
                              "T_b =",
                              ToStr(ctx.BoltTensionForce, ConverterType.force3),
                              ForceUnitStr);
            block.NewPlainHtml(explanationsProvider.GetString("Where"));
            // The min expression is only displayed; the value shown next to it is the precomputed
            // Tnb_IS from the result.
            block.AddNewExplanation(@"T_{nb} = \text{min} \{ " + ToStr(0.9, true) + @"\cdot f_{ub} \, A_n, \: f_{yb} \, A_s \, \dfrac{\gamma_{mb}}{\gamma_{m0}} \} =",
                                    ToStr(ctx.Tnb_IS, ConverterType.force3),
                                    ForceUnitStr,
                                    explanationsProvider.GetString("NomTensCapacityBolt"));
            block.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("UltTensStrengthBolt"));
            block.AddNewExplanation("f_{yb} =", ToStr(ctx.ConnectorFy, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("YieldStrengthBolt"));
            block.AddNewExplanation("A_n =", ToStr(ctx.ConnectorTensileArea, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("NetTensStressAreaBolt"));
            block.AddNewExplanation("A_s =", ToStr(ctx.ConnectorGrossArea, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("CrossSectionAreaShank"));
            block.AddNewExplanation(@"\gamma_{mb} =", ToStr(ctx.GammaMb_IS, ConverterType.factors), null, explanationsProvider.GetString("PartSafetyFactBearBolt"));
            block.AddNewExplanation(@"\gamma_{m0} =", ToStr(ctx.GammaM0_IS, ConverterType.factors), null, explanationsProvider.GetString("PartSafetyFactorResYield"));
            // Called once after the last AddNewExplanation, the same order every check method here
            // uses before adding the blank line and returning the block.
            block.GetExplanations();

            block.NewBlankLine();

            return block.GetFormulasBlock();
        }

        private string GetBoltShearResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            // Same rule as the tension check: a shear unity check of 1 or less prints "≥",
            // otherwise "<".
            var relation = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var block = new FormulasBlock();
            block.NewHeader(explanationsProvider.GetString("ShearCheck"), CodeReferences.IS.BoltShear);
            // BETALG and BETAPK are placeholder tokens; every path below replaces each one, either
            // with a factor term or with an empty string, so neither token reaches the output.
            block.NewEquation(@"V_{dsb} = \dfrac{V_{nsb}}{\gamma_{mb}} BETALG BETAPK =",
                              ToStr(ctx.BoltShearResistance, ConverterType.force3),
                              ForceUnitStr,
                              relation,
                              "V_{sb} =",
                              ToStr(ctx.BoltShearForce, ConverterType.force3),
                              ForceUnitStr);
            block.NewPlainHtml(explanationsProvider.GetString("Where"));
            // A thread in the shear plane selects the net area A_n, otherwise the shank area A_s;
            // the same flag chooses which area explanation follows.
            string An_As = ctx.ShearPlaneThread ? "A_n" : "A_s";

            block.AddNewExplanation(@"V_{nsb} = \dfrac{f_{ub}}{\sqrt{3}} \cdot " + An_As + " =",
                                    ToStr(ctx.Vnsb_IS, ConverterType.force3),
                                    ForceUnitStr,
                                    explanationsProvider.GetString("NomShearCapacityBolt"));
            block.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("UltTensStrengthBolt"));

            if (ctx.ShearPlaneThread)
            {
                block.AddNewExplanation("A_n =", ToStr(ctx.ConnectorTensileArea, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("NetShearArea"));
            }
            else
            {
                block.AddNewExplanation("A_s =", ToStr(ctx.ConnectorGrossArea, ConverterType.areas), AreaUnitStr, explanationsProvider.GetString("GrossShearArea"));
            }

            block.AddNewExplanation(@"\gamma_{mb} =", ToStr(ctx.GammaMb_IS, ConverterType.factors), null, explanationsProvider.GetString("PartSafetyFactBearBolt"));

            // NaN marks the long-grip factor as not applicable, and in that case both its
            // explanation and its term in the main equation are dropped.
            if (!double.IsNaN(ctx.BetaLg_IS))
            {
                // The displayed formula gives, for example, l_g/d = 5 → 8/(3 + 5) = 1.0; the
                // reported value itself comes from BetaLg_IS.
                var betalgBody = FormulasBlock.GetNewFormula(@"\beta_{lg} = \dfrac{8}{3 + \frac{l_g}{d}}", explanationsProvider.GetString("Where").ToLower());

                var explanationlG = FormulasBlock.GetNewExplanation(@"l_g =",
                                                        ToStr(ctx.ConnectorGripLength, ConverterType.thicknesses),
                                                        ThicknessUnitStr,
                                                        explanationsProvider.GetString("lg_IS"),
                                                        null,
                                                        " ");
                string explanationD = FormulasBlock.GetNewExplanation(@"d =",
                                                        ToStr(ctx.ConnectorDiameter, ConverterType.thicknesses),
                                                        ThicknessUnitStr,
                                                        explanationsProvider.GetString("dBolt"),
                                                        null,
                                                        " ");

                // Nesting: the caption text, then a list holding the formula and a list item with
                // a nested list of the l_g and d explanations.
                var betalgExplanation = explanationsProvider.GetString("betaLg_IS") + FormulasBlock.UlWrapper(betalgBody + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanationlG + explanationD)));

                block.AddNewExplanation(@"\beta_{lg} =",
                                        ToStr(ctx.BetaLg_IS, ConverterType.factors),
                                        null,
                                        betalgExplanation, allowMultipleLines: true);

                block.ReplaceSubstring("BETALG", @"\cdot \beta_{lg}");
            }
            else
            {
                block.ReplaceSubstring("BETALG", string.Empty);
            }

            // NaN again means the packing factor is not applicable, so its explanation is skipped
            // and its token is removed.
            if (!double.IsNaN(ctx.BetaPacking))
            {
                // Example of the displayed formula: t_pk = 8 → 1 − 0.0125 · 8 = 0.9; the printed
                // value is BetaPacking from the result.
                var betapkBody = FormulasBlock.GetNewFormula(@"\beta_{pk} = 1 - " + ToStr(0.0125, false) + @"\cdot t_{pk}", explanationsProvider.GetString("Where").ToLower());
                var explanationtPk = FormulasBlock.GetNewExplanation(@"t_{pk} =",
                                                        ToStr(ctx.FillerPlatesPackTh, ConverterType.thicknesses),
                                                        ThicknessUnitStr,
                                                        explanationsProvider.GetString("tPk_IS"),
                                                        null,
                                                        " ");
                var betaPkExplanation = explanationsProvider.GetString("betaPk_IS") + FormulasBlock.UlWrapper(betapkBody + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanationtPk)));

                block.AddNewExplanation(@"\beta_{pk} =",
                                        ToStr(ctx.BetaPacking, ConverterType.factors),
                                        null,
                                        betaPkExplanation, allowMultipleLines: true);

                block.ReplaceSubstring("BETAPK", @"\cdot \beta_{pk}");
            }
            else
            {
                block.ReplaceSubstring("BETAPK", string.Empty);
            }

            block.GetExplanations();

            block.NewBlankLine();

            return block.GetFormulasBlock();
        }

        private string GetBoltBearingResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            // Bearing uses the same relation rule as shear and tension, based on the bearing unity
            // check.
            var relation = ctx.UnityCheckBearing <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var block = new FormulasBlock();
            block.NewHeader(explanationsProvider.GetString("BearCheck"), CodeReferences.IS.BoltBear);
            // HBFACTOR is a placeholder, replaced below with the hole factor term or removed.
            block.NewEquation(@"V_{dpb} = \dfrac{V_{npb}}{\gamma_{mb}} HBFACTOR =",
                              ToStr(ctx.BoltBearingResistance, ConverterType.force3),
                              ForceUnitStr,
                              relation,
                              "V_{sb} =",
                              ToStr(ctx.BoltBearingForce, ConverterType.force3),
                              ForceUnitStr);
            block.NewPlainHtml(explanationsProvider.GetString("Where"));

            var vllCR = ctx.Vnpb_IS;
            var vllCRexplanatory = explanationsProvider.GetString("NomBearCapacityBolt");

            var vnpbFormulaExplan = "V_{npb} = " + ToStr(2.5, true) + @"\cdot k_b \cdot d \cdot t \cdot f_u =";

            block.AddNewExplanation(vnpbFormulaExplan,
                                    ToStr(vllCR, ConverterType.force3),
                                    ForceUnitStr, vllCRexplanatory);

            // Shown for illustration; e.g. e = 40 and d_0 = 18 give e/(3·d_0) ≈ 0.74, and k_b is
            // the smallest of the four terms, capped at 1. The printed value is kb_IS.
            block.AddNewExplanation(@"k_b = \text{min} \{ \dfrac{e}{3 \, d_0},\, \dfrac{p}{3 \, d_0} - " + ToStr(0.25, true) + @", \,\dfrac{f_{ub}}{f_u}, \," + ToStr(1, true) + "\\} =",
                                    ToStr(ctx.kb_IS, ConverterType.factors),
                                    null,
                                    explanationsProvider.GetString("kb_IS"));

            block.AddNewExplanation("e =", ToStr(ctx.BoltMinEdgeDist, ConverterType.forces), LengthUnitStr, explanationsProvider.GetString("eBear_IS"));

            // A pitch of double.MaxValue or more is printed without a length unit.
            var pUnit = ctx.BoltMinInterDist >= double.MaxValue ? null : LengthUnitStr;
            block.AddNewExplanation("p =", ToStr(ctx.BoltMinInterDist, ConverterType.forces), pUnit, explanationsProvider.GetString("pBear_IS"));

            block.AddNewExplanation("f_{ub} =", ToStr(ctx.ConnectorFu, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("UltTensStrengthBolt"));
            block.AddNewExplanation("f_u =", ToStr(ctx.CriticalPlateBearingStrength, ConverterType.stresses), StressUnitStr, explanationsProvider.GetString("UltTensStrengthPlate"));
            block.AddNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.thicknesses), ThicknessUnitStr, explanationsProvider.GetString("dBolt"));
            block.AddNewExplanation("d_0 =", ToStr(ctx.BoreHoleDiameter, ConverterType.thicknesses), ThicknessUnitStr, explanationsProvider.GetString("boltHoleDiam"));
            block.AddNewExplanation("t =", ToStr(ctx.CriticalPlateThickness, ConverterType.thicknesses), ThicknessUnitStr, explanationsProvider.GetString("PlateTh"));
            block.AddNewExplanation(@"\gamma_{mb} =", ToStr(ctx.GammaMb_IS, ConverterType.factors), null, explanationsProvider.GetString("PartSafetyFactBearBolt"));

            // A factor of exactly 1 means no reduction, so the h_b line is omitted and the token
            // is removed from the equation.
            if (ctx.BoltHoleBearResRedFactor != 1)
            {
                // Exact equality: only 0.7 picks the oversized or short-slotted text; any other
                // value other than 1 gets the long-slotted text.
                string explanation = ctx.BoltHoleBearResRedFactor == 0.7 ? 
                                                    explanationsProvider.GetString("BoltHoleRedFactor_OversizedShortSlotted") : 
                                                    explanationsProvider.GetString("BoltHoleRedFactor_LongSlotted");

                block.AddNewExplanation(@"h_b =", ToStr(ctx.BoltHoleBearResRedFactor, ConverterType.factors), null, explanation);
                block.ReplaceSubstring("HBFACTOR", @"\cdot h_b");
            }
            else
            {
                block.ReplaceSubstring("HBFACTOR", string.Empty);
            }

            block.GetExplanations();

            block.NewBlankLine();

            return block.GetFormulasBlock();
        }

        private string GetInteractionTensionShearResistanceFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            // Here the relation compares the interaction sum with 1, so it is "≤" up to 1 and ">"
            // above, the reverse of the resistance-style checks.
            var relation = ctx.InteractionTensionShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var block = new FormulasBlock();
            block.NewHeader(explanationsProvider.GetString("InterCheck"), CodeReferences.IS.BoltInterTensShear);

            // TEMPLATERES stands for the governing shear-type resistance and is replaced in both
            // branches below; the right-hand side is the constant 1.
            block.NewEquation(@"\left(\dfrac{V_{sb}}{TEMPLATERES}\right)^2 + \left(\dfrac{T_b}{T_{db}}\right)^2 =",
                ToStr(ctx.InteractionTensionShear, ConverterType.factors),
                null,
                relation,
                null,
                ToStr(1, true));

            block.NewPlainHtml(explanationsProvider.GetString("Where"));

            // The governing resistance is the one with the higher unity check, and a tie goes to
            // shear. For example, shear 0.6 and bearing 0.8 select bearing, and V_sb then shows
            // the bearing force against V_dpb.
            if (ctx.UnityCheckShear >= ctx.UnityCheckBearing)
            {
                block.ReplaceSubstring("TEMPLATERES", @"V_{dsb}");

                block.AddNewExplanation("V_{sb} =", ToStr(ctx.BoltShearForce, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("FactoredShearForce"));
                block.AddNewExplanation("V_{dsb} =", ToStr(ctx.BoltShearResistance, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("DesignShearRes"));
            }
            else
            {
                block.ReplaceSubstring("TEMPLATERES", @"V_{dpb}");

                block.AddNewExplanation("V_{sb} =", ToStr(ctx.BoltBearingForce, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("FactoredBearingForce"));
                block.AddNewExplanation("V_{dpb} =", ToStr(ctx.BoltBearingResistance, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("DesignBearingRes"));
            }

            // Tension terms are listed the same way in both branches.
            block.AddNewExplanation("T_b =", ToStr(ctx.BoltTensionForce, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("FactoredTensForce"));
            block.AddNewExplanation("T_{db} =", ToStr(ctx.BoltTensionResistance, ConverterType.force3), ForceUnitStr, explanationsProvider.GetString("DesignTensResBolt"));
            block.GetExplanations();

            block.NewBlankLine();

            return block.GetFormulasBlock();
        }

        /// <summary>
        /// Collects warnings to be printed ahead of the formulas; at present it adds only the
        /// bending warning, so the list is either empty or holds one entry.
        /// </summary>
        private List<string> GetFailingInfo(ConModeler.ConnectionPlugIn.BoltCheckResData ctx)
        {
            var failingInfo = new List<string>();

            if (ctx.IsBoltInBending)
            {
                failingInfo.Add(CommonFormulas.GetWarningForBoltsInBending(connectionChecksProvider));
            }

            return failingInfo;
        }
    }
}
