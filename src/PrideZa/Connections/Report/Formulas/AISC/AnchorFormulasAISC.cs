/*
 * Turns the stored results of one AISC anchor check into HTML report text with LaTeX-style
 * formulas for steel and concrete resistances, interactions and stand-off capacities. GetFormulas
 * casts the result data, fills the unit-dependent coefficient strings, lets a helper append the
 * formula sections, then adds notes and inserts not-checked and failing messages ahead of them.
 * Most section methods build a FormulasBlock with a header, an equation comparing resistance with
 * load, and nested explanation rows. The coefficient fields are state shared across methods and
 * reset on each GetFormulas call. Stand-off formulas go to an LRFD or ASD generator chosen at
 * construction.
 */
using AnalysisModelCreatorConnection.GenericCalculators;
using CI;
using GALVENO.StructModel.CodeEditions;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.ConnectionCalculator.Helpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.CheckTables.Helpers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Generator of anchor formulas for ASD and LRFD
    /// </summary>
    public class AnchorFormulasAISC : AnchorageFormulasGenerator
    {
        /// <summary>
        /// Supplies the localised text for headers, labels and explanation sentences. It is looked
        /// up by key at every use rather than cached, so a key such as "Where" or "phi" is fetched
        /// many times while one section is built.
        /// </summary>
        private readonly IExplanationsResourceProvider explanationsResourceProvider;
        /// <summary>
        /// Used only for the ψ_a explanation texts of the strength modification factors, once for
        /// anchors in tension and once for anchors in shear. All other text in the report comes
        /// from explanationsResourceProvider.
        /// </summary>
        private readonly ISharedSettingsResourceProvider sharedSettingsResourceProvider;
        /// <summary>
        /// Read by the constructor to pick the stand-off generator, by GetFormulas for the ASD
        /// grouted-plate note, and by every test of whether strength modification factors apply to
        /// anchors.
        /// </summary>
        private readonly ICodeEditionData codeEditionData;

        /// <summary>
        /// Assigned only in the constructor within this class, and the private setter keeps other
        /// classes from swapping it. The six stand-off methods all read it.
        /// </summary>
        private IStandOffAnchorFormulasGeneratorAISC StandOffAnchorFormulasGenerator { get; set; }

        #region Strings depending on unit sets
        /// <summary>
        /// These fields stay empty until SetUnitDependantStrings runs. A formula built before
        /// GetFormulas would print blank coefficients.
        /// </summary>
        private string coeffKcStr = string.Empty;
        /// <summary>
        /// Printed as the leading coefficient of the inner φN_sb formula in the side-face blowout
        /// section. Unlike k_c, it does not depend on anchor type.
        /// </summary>
        private string coeffSbStr = string.Empty;

        //(V coefficients are the same in both ASD and LRFD
        private string coeffVb1Str = string.Empty;
        /// <summary>
        /// coeffVb1Str and this field are the two leading coefficients inside the min(...) of the
        /// V_b formula in the shear breakout section. The first multiplies the term with
        /// (l_e/d_a)^0.2 and √d_a, and the second multiplies the shorter term.
        /// </summary>
        private string coeffVb2Str = string.Empty;
        /// <summary>
        /// Read only by GetSpecifiedTensileStrengthBlock, which the steel tension section and three
        /// of the steel shear branches use to explain f_uta.
        /// </summary>
        private string futaConstrainStr = string.Empty;
        #endregion

        #region Initialization
        /// <summary>
        /// The three dependencies are stored as given, and codeEditionData is dereferenced at once
        /// to read the steel edition, so a null edition object stops construction here rather than
        /// in a later formula call.
        /// </summary>
        public AnchorFormulasAISC(IExplanationsResourceProvider explanationsResourceProvider,
            ISharedSettingsResourceProvider sharedSettingsResourceProvider,
            ICodeEditionData codeEditionData)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
            this.sharedSettingsResourceProvider = sharedSettingsResourceProvider;
            this.codeEditionData = codeEditionData;

            // The stand-off anchor generator is picked once from the steel edition, and every
            // stand-off formula method delegates to it. An edition that is neither LRFD nor ASD is
            // rejected here, so a usable instance always has a generator.
            if (codeEditionData.SteelEdition.IsLRFD())
            {
                // Only the explanations provider is handed over here. Each delegated stand-off
                // call later also passes this instance along with the result data.
                StandOffAnchorFormulasGenerator = new StandOffAnchorFormulasLRFD(explanationsResourceProvider);
            }
            else if (codeEditionData.SteelEdition.IsASD())
            {
                // The LRFD test runs first, so an edition for which both IsLRFD and IsASD returned
                // true would get the LRFD generator, and the ASD branch is reached only when the
                // LRFD test fails.
                StandOffAnchorFormulasGenerator = new StandOffAnchorFormulasASD(explanationsResourceProvider);
            }
            else
            {
                // This fails construction rather than leave StandOffAnchorFormulasGenerator null,
                // which would otherwise only surface later as a null dereference in one of the
                // stand-off methods.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Fills the coefficient strings that differ between metric and imperial units. Each metric
        /// value and its imperial partner in the same position stand for the same coefficient, so a
        /// change to one branch needs the matching change in the other.
        /// </summary>
        private void SetUnitDependantStrings(AnchorType anchorType)
        {
            // The whole method switches on this single metric test, so every field is written in
            // either the metric branch or the imperial branch, and no field keeps a value from an
            // earlier call with another unit set.
            if (AreUnitsMetric(base.UnitConverterWrapper))
            {
                // Cast-in anchors get the larger k_c in both unit systems: metric 10 against 7,
                // imperial 24 against 17. Anchors that are not cast-in get the smaller value.
                coeffKcStr = AnchorCalculatorHelper.IsCastInAnchor(anchorType) ? base.ToStr(10.0, true) : base.ToStr(7.0, true);
                // The blowout coefficient is chosen by unit system alone, 13 in metric against 160
                // in imperial, with no dependence on the anchor type.
                coeffSbStr = base.ToStr(13.0, true);
                // Constants are turned into text at this point with the base ToStr, so their
                // number formatting is fixed for the rest of the current GetFormulas call.
                coeffVb1Str = base.ToStr(0.6, true);
                coeffVb2Str = base.ToStr(3.7, true);
                // This prefix is left open on purpose. GetSpecifiedTensileStrengthBlock appends
                // the 1.9·f_ya term and f_u, then closes the min(...) bracket, so the string must
                // keep ending with a comma and a space.
                futaConstrainStr = "f_{uta} = \\text{min}(860 \\space \\text{MPa}, ";
            }
            else
            {
                coeffKcStr = AnchorCalculatorHelper.IsCastInAnchor(anchorType) ? base.ToStr(24.0, true) : base.ToStr(17.0, true);
                // Imperial partner of the metric 13. This branch overwrites all four numeric
                // coefficients and the f_uta prefix, so nothing from an earlier metric call
                // survives into imperial output.
                coeffSbStr = base.ToStr(160.0, true);
                coeffVb1Str = base.ToStr(7.0, true);
                coeffVb2Str = base.ToStr(9.0, true);
                // Same open min( form as the metric prefix, but with the imperial cap and its unit
                // written directly into the literal instead of being converted through ToStr.
                futaConstrainStr = "f_{uta} = \\text{min}(125 \\space \\text{ksi}, ";
            }
        }
        #endregion

        #region Tension steel
        /// <summary>
        /// Builds one section: a header whose code reference depends on the anchor type, the
        /// resistance equation against the single-anchor force N_f, and the where-list. φ here
        /// comes from ctx.Phi, while the steel shear section uses ctx.PhiShear.
        /// </summary>
        public override string GetAnchorSteelTensionResistanceFormula(BoltCheckResData ctx)
        {
            // The relation sign is chosen from the unity check and not from comparing the printed
            // values. A check at or below 1.0 shows resistance ≥ load, and anything above shows
            // resistance < load.
            var times = (ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            // The reference is looked up from the anchor type before the branch, so a type that
            // gets no equation below still gets a header with its own reference.
            string reference = AnchorsHelper.GetAmericanTensionResistanceCodeReference(base.CodeReferenceProvider, ctx.AnchorType);
            formulas.NewHeader(explanationsResourceProvider.GetString("TensileRes"), reference);
            // Only these anchor types use the A_se,N·f_uta form, and reinforcement anchors use
            // A_s·f_y. Any other type gets just a header and no equation.
            if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType) ||
               AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType) ||
               AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType))
            {
                // The left side is display text only. The number after "=" is
                // ctx.BoltTensionResistance as computed elsewhere, so editing the formula text
                // does not change the printed value.
                formulas.NewEquation("\\phi N_{sa} = \\phi \\cdot A_{se,N} \\cdot f_{uta} =",
                    ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
                    times, "N_f =",
                    ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
                // The "Where" label opens the list that the AddNewExplanation rows fill.
                // GetExplanations is called once after all branches, just before the blank line.
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                // φ is formatted with ConverterType.ForThickness and no unit, the pattern this
                // class uses for dimensionless factors.
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{se,N} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                // Like other rows whose explanation is itself a built sub-list, this row passes
                // true as its last argument. Here the sub-list is the f_uta limit from
                // GetSpecifiedTensileStrengthBlock.
                formulas.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr,
                    GetSpecifiedTensileStrengthBlock(ctx), true);
            }
            else if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
            {
                // Reinforcement anchors show A_s·f_y with the yield strength, not f_uta, so no
                // f_uta limit block is built in this branch.
                formulas.NewEquation("\\phi N_{sa} = \\phi \\cdot A_{s} \\cdot f_{y} =",
                    ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
                    times, "N_f =",
                    ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                // The same tensile-area value and the same "AseNV" text serve as A_s here. Only
                // the symbol differs from the A_se,N row of the other branch.
                formulas.AddNewExplanation("A_{s} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                    explanationsResourceProvider.GetString("fya"));
            }

            // The resistance and interaction sections in this class all end with the same order:
            // GetExplanations, a blank line, then GetFormulasBlock for the finished text.
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the explanation of f_uta as min(limit, 1.9·f_ya, f_u). The limit text comes from
        /// futaConstrainStr, so this method depends on SetUnitDependantStrings having run first.
        /// </summary>
        private string GetSpecifiedTensileStrengthBlock(BoltCheckResData ctx)
        {
            // The closing bracket here pairs with the open min( left at the end of
            // futaConstrainStr.
            string equationPart = FormulasBlock.GetNewFormula(futaConstrainStr + ToStr(1.9, true) + "\\cdot f_{ya},\\space f_u)",
                explanationsResourceProvider.GetString("Where").ToLower());
            // f_ya is read from ctx.ConnectorFy, the same value the reinforcement branches print
            // as f_y.
            string fyaPart = FormulasBlock.GetNewExplanation("f_{ya} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                explanationsResourceProvider.GetString("fya"));
            string fuPart = FormulasBlock.GetNewExplanation("f_u =", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr,
                explanationsResourceProvider.GetString("fu"));
            // The nesting is the f_uta label, then a list holding the min formula, and inside a
            // list item the sub-list of the f_ya and f_u rows. The other composite explanations in
            // this class use the same shape.
            return explanationsResourceProvider.GetString("futa") +
                FormulasBlock.UlWrapper(equationPart + FormulasBlock.LiWrapper(
                FormulasBlock.UlWrapper(fyaPart + fuPart)));
        }
        #endregion

        #region Tension concrete
        /// <summary>
        /// Gets formula for anchors resistance for concrete cone failure under tension
        /// </summary>
        public override string GetConeTensionBreakOutResistanceFormula(BoltCheckResData ctx)
        {
            // When the cone check in tension could not be evaluated, no breakout text is produced
            // at all. GetFailingInfo reports the reason instead.
            if (ctx.ConcreteConeCheckInTensionFailed)
            {
                return string.Empty;
            }
            // Tension breakout compares its resistance against ctx.FtAnc shown as N_fg, not
            // against the single anchor force N_f that the steel, pullout and blowout sections
            // use.
            var times = (ctx.UnityCheckConeTensionRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            formulas.NewHeader(explanationsResourceProvider.GetString("TensionBreakoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.TensionBreakoutStrength));
            // The group note combines a resource sentence with ctx.ListOfAncAnchorIDs. The shear
            // breakout section uses the separate list ctx.ListOfAvcAnchorIDs.
            formulas.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("TensionBreakoutGroupCheck"), ctx.ListOfAncAnchorIDs), true);
            // Both optional fragments start empty, which is what the equation keeps for code
            // editions without strength modification factors.
            string psiaFormulaTermPart = string.Empty;
            string psicmnFormulaTermPart = string.Empty;
            // ψ_a appears only for code editions that use strength modification factors. ψ_cm,N
            // further needs a base plate contact other than a gap, which matches the condition
            // used before the ψ_cm,N explanation below. The equation terms and the explanations
            // must stay in step.
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                psiaFormulaTermPart = " \\cdot \\psi_{a}";
                if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
                {
                    psicmnFormulaTermPart = " \\cdot \\psi_{cm,N}";
                }
            }

            // The optional factor fragments begin with their own " \\cdot ", so an empty fragment
            // leaves a well-formed product.
            formulas.NewEquation("\\phi N_{cbg} = \\phi \\cdot \\frac{A_{Nc}}{A_{Nc0}}" + psiaFormulaTermPart + " \\cdot \\psi_{ec,N} " +
                                    "\\cdot \\psi_{ed,N} \\cdot \\psi_{c,N}" + psicmnFormulaTermPart + " \\cdot N_b =",
                ToStr(ctx.ConeBreakoutResistance, ConverterType.Force), ForceUnitStr,
                times, "N_{fg} =",
                ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr);
            // The load N_fg is listed before φ here, as V_g is in the shear breakout section.
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulas.AddNewExplanation("N_{fg} =", ToStr(ctx.FtAnc, ConverterType.Force), ForceUnitStr,
                   explanationsResourceProvider.GetString("FtAnc"));
            formulas.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
            // A_Nc and A_Nc0 are shown as two separate areas. Their ratio is never printed as a
            // value of its own.
            formulas.AddNewExplanation("A_{Nc} =", ToStr(ctx.Anc, ConverterType.Area), AreaUnitStr,
                explanationsResourceProvider.GetString("Anc"));
            formulas.AddNewExplanation("A_{Nc0} =", ToStr(ctx.Anc0, ConverterType.Area), AreaUnitStr,
                explanationsResourceProvider.GetString("Anc0"));
            // Same condition as the ψ_a term in the equation, so this row appears exactly when the
            // term does. The value is the tension modification factor from the result data.
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                formulas.AddNewExplanation("\\psi_{a} =", ToStr(ctx.ModificationFactorForAnchorsInTension, ConverterType.ForThickness), null,
                    sharedSettingsResourceProvider.GetString("StrengthModificationFactorForAnchorsInTension"));
            }
            // Assigned in both branches below, so it is always set before it is nested inside the
            // ψ_ec,N explanation.
            string heffExplanation;
            // With a reduced effective depth, the formula shows the subtraction and explains
            // h_eff,red. Otherwise the plain min/max form is shown. The value printed after "=" is
            // always ctx.Heff.
            if (ctx.IsHeffReduced)
            {
                // h_ef is limited by the larger of c_a,max/1.5 and s/3, but never exceeds the
                // embedment depth. For example, with h_emb = 400, c_a,max = 300 and s = 600, h_ef
                // = min(400, max(200, 200)) = 200.
                string heffPart = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, " +
                    "\\frac{s}{3})) - h_{eff,red} =",
                    ToStr(ctx.Heff, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("heff"),
                    explanationsResourceProvider.GetString("Where").ToLower());
                // h_emb, c_a,max and s are printed as inputs to the h_ef bound. The bound itself
                // has no value of its own; only the final ctx.Heff appears.
                string hembPart = FormulasBlock.GetNewExplanation("h_{emb}=", ToStr(ctx.Hemb, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("EmbedmentDepth"));
                string camaxPart = FormulasBlock.GetNewExplanation("c_{a,max}=", ToStr(ctx.CaMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("caMax"));
                // s here is ctx.S_AncMax, the maximum anchor spacing, while the blowout section
                // prints ctx.S_AncMin as s.
                string sPart = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("sMax"));
                // Only this branch lists the reduction amount. The other branch leaves out both
                // this row and the subtraction in the h_ef formula.
                string heffReductionPart = FormulasBlock.GetNewExplanation("h_{eff,red} =", ToStr(ctx.HeffReduction, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("heffReduction"));
                heffExplanation = heffPart + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hembPart + camaxPart + sPart + heffReductionPart));
            }
            else
            {
                string heffPart = FormulasBlock.GetNewExplanation("h_{ef} = \\text{min}(h_{emb}, \\text{max}(\\frac{c_{a,max}}{" + ToStr(1.5, true) + "}, " +
                    "\\frac{s}{3})) =",
                    ToStr(ctx.Heff, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("heff"),
                    explanationsResourceProvider.GetString("Where").ToLower());
                string hembPart = FormulasBlock.GetNewExplanation("h_{emb}=", ToStr(ctx.Hemb, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("EmbedmentDepth"));
                string camaxPart = FormulasBlock.GetNewExplanation("c_{a,max} =", ToStr(ctx.CaMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("caMax"));
                string sPart = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("sMax"));
                // heffExplanation is nested inside the ψ_ec,N explanation further down, not listed
                // on its own.
                heffExplanation = heffPart + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(hembPart + camaxPart + sPart));
            }
            // ψ_ec,N is shown as the product of the two axis factors. The section row prints
            // ctx.PsiEcn, and the per-axis rows print ctx.PsiEcNx and ctx.PsiEcNy.
            string psicnFormulaPart = FormulasBlock.GetNewFormula("\\psi_{ec,N} = \\psi_{ecx,N} \\cdot \\psi_{ecy,N}",
                explanationsResourceProvider.GetString("Where").ToLower());
            // Eccentricity factors are shown per axis and then multiplied. For e = 0 each factor
            // is 1; for e_x,N = 1.5·h_ef, ψ_ecx,N = 1/(1+1) = 0.5.
            string psicnxPart = FormulasBlock.GetNewExplanation("\\psi_{ecx,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{x,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNx, ConverterType.ForThickness), null,
                 explanationsResourceProvider.GetString("psiEcnX"));
            // Eccentricities use the Thickness converter with LengthUnitStr, as do the other edge
            // distances, spacings and depths. Only anchor diameters use ConverterType.Length with
            // ThicknessUnitStr.
            string exnPart = FormulasBlock.GetNewExplanation("e_{x,N} =", ToStr(ctx.EccNx, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("eNx"));
            string psicnyPart = FormulasBlock.GetNewExplanation("\\psi_{ecy,N} = \\frac{1}{1 + \\frac{2 \\cdot e_{y,N}}{3 \\cdot h_{ef}}} =", ToStr(ctx.PsiEcNy, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("psiEcnY"));
            string eynPart = FormulasBlock.GetNewExplanation("e_{y,N} =", ToStr(ctx.EccNy, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("eNy"));
            // The psiEcn_AM label comes first, then a list holding the product formula and a
            // nested item with both axis factors, both eccentricities and the full h_ef
            // explanation. That places h_ef and its own sub-list three levels deep.
            string psiEcnExplanation = explanationsResourceProvider.GetString("psiEcn_AM") +
                FormulasBlock.UlWrapper(psicnFormulaPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(psicnxPart + exnPart + psicnyPart + eynPart + heffExplanation)));
            formulas.AddNewExplanation("\\psi_{ec,N} =", ToStr(ctx.PsiEcn, ConverterType.ForThickness), null, psiEcnExplanation, true);

            // For example, c_a,min = 0 gives ψ_ed,N = 0.7, while c_a,min ≥ 1.5·h_ef reaches the
            // cap of 1.
            string psiednFormula = FormulasBlock.GetNewFormula("\\psi_{ed,N} = \\text{min}(" + ToStr(0.7, true) + " + \\frac{" + ToStr(0.3, true) + "\\cdot c_{a,min}}{"
                + ToStr(1.5, true) + "\\cdot h_{ef}}, 1)",
                 explanationsResourceProvider.GetString("Where").ToLower());
            // c_a,min is ctx.CaMin, the same value the blowout section prints as c_a1.
            string camPart = FormulasBlock.GetNewExplanation("c_{a,min}=", ToStr(ctx.CaMin, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("caMin"));
            // hefPart is reused in the ψ_cm,N and N_b explanations, so it is built once here.
            string hefPart = FormulasBlock.GetNewExplanation("h_{ef}=", ToStr(ctx.Heff, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("heff"));
            string psiednExplanation = explanationsResourceProvider.GetString("psiEdn") +
                FormulasBlock.UlWrapper(psiednFormula + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(camPart + hefPart)));
            formulas.AddNewExplanation("\\psi_{ed,N} =", ToStr(ctx.PsiEdn, ConverterType.ForThickness), null, psiednExplanation, true);


            // ψ_c,N gets only a resource sentence and its value. No formula or inputs are shown
            // for it.
            formulas.AddNewExplanation("\\psi_{c,N} =", ToStr(ctx.PsiCn, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("psiCn"));

            // This must use the same condition as the ψ_cm,N term in the equation above, or the
            // report would explain a factor the equation does not show, or the reverse.
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData) && !CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
            {
                // Assigned in both branches below and then shown as the ψ_cm,N explanation.
                string psicmnReasoning;
                // When any listed criterion holds, the report states ψ_cm,N = 1 and lists the
                // criteria, not the formula. The decision comes from the calculator helper, so the
                // text follows the same rule as the computed value.
                if (GenericCalculatorAISC.ShouldBeFactorPsiCmnConsideredAsOne(ctx.CaMin, ctx.Heff, ctx.ResultantCompressionForce, ctx.FtAnc, ctx.LeverArm))
                {
                    string oneofCriteriaPart = FormulasBlock.GetNewFormula("\\psi_{cm,N} = " + ToStr(1.0, true),
                        explanationsResourceProvider.GetString("OneOfFollowingCriteriaIsMet"));
                    // The three criteria are fixed text. The report does not mark which one holds,
                    // only that the helper returned true for ctx.CaMin, ctx.Heff, the compression
                    // resultant, ctx.FtAnc and the lever arm.
                    string camincriteriaFormula = FormulasBlock.GetNewFormula("c_{a,min} \\lt " + ToStr(1.5, true) + "\\cdot h_{ef}", null);
                    string nCcriteriaFormula = FormulasBlock.GetNewFormula("\\frac{N}{C} \\lt " + ToStr(0.8, true), null);
                    string zHefcriteriaFormula = FormulasBlock.GetNewFormula("\\frac{z}{h_{ef}} \\ge " + ToStr(1.5, true), null);
                    psicmnReasoning =
                        explanationsResourceProvider.GetString("BreakoutCompressionFieldFactor") +
                        FormulasBlock.UlWrapper(
                            oneofCriteriaPart + FormulasBlock.LiWrapper(
                                FormulasBlock.UlWrapper(camincriteriaFormula + nCcriteriaFormula + zHefcriteriaFormula)
                        )
                    );
                }
                else
                {
                    // Otherwise ψ_cm,N = 2 − z/(1.5·h_ef), floored at 1. For example, z =
                    // 0.75·h_ef gives 1.5.
                    string psiCmNFormula = FormulasBlock.GetNewFormula("\\psi_{cm,N} = 2 - \\frac{z}{" + ToStr(1.5, true) + "\\cdot h_{ef}} \\ge 1",
                                                        explanationsResourceProvider.GetString("Where").ToLower());
                    // z is ctx.LeverArm, and hefPart from above supplies h_ef, so both symbols of
                    // the formula are listed.
                    string zPart = FormulasBlock.GetNewExplanation("z =", ToStr(ctx.LeverArm, ConverterType.Thickness), LengthUnitStr,
                         explanationsResourceProvider.GetString("leverArm"));
                    psicmnReasoning = explanationsResourceProvider.GetString("BreakoutCompressionFieldFactor") +
                        FormulasBlock.UlWrapper(psiCmNFormula + FormulasBlock.LiWrapper(
                            FormulasBlock.UlWrapper(zPart + hefPart)));
                }
                // Added after ψ_c,N so that the rows follow the factor order of the equation: area
                // ratio, ψ_a, ψ_ec,N, ψ_ed,N, ψ_c,N, ψ_cm,N, then N_b.
                formulas.AddNewExplanation("\\psi_{cm,N} =", ToStr(ctx.PsiCmn, ConverterType.ForThickness), string.Empty, psicmnReasoning, true);
            }
            // hefPart is passed in so the N_b explanation repeats the h_ef definition beside f_c'
            // and λ_a.
            string nBasicPart = GetBasicConcreteBreakoutStrengthInTesion(ctx, hefPart);
            // N_b closes the list, matching its place as the last factor of the equation.
            formulas.AddNewExplanation("N_b =", ToStr(ctx.Nb, ConverterType.Force), ForceUnitStr, nBasicPart, true);

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the N_b explanation. The branch must mirror the calculator's choice of the
        /// alternative 5/3-power equation, which depends on anchor type and h_ef.
        /// </summary>
        private string GetBasicConcreteBreakoutStrengthInTesion(BoltCheckResData ctx, string hefExplanation)
        {
            // Always assigned by one of the two branches below.
            string nBasicEquationPart;
            // Starts empty so that, in the alternative branch, concatenating it into the list adds
            // nothing.
            string coeffKcReasoning = string.Empty;

            // The branch follows the helper's answer for ctx.AnchorType and ctx.Heff. Only the
            // formula text changes; the printed N_b is ctx.Nb in both cases.
            if (GenericCalculatorAISC.UseAlternativeEquationForBasicBreakoutStrengthInTension(ctx.AnchorType, ctx.Heff))
            {
                // The alternative form uses a fixed multiplier and no k_c, so the k_c explanation
                // stays empty in this branch.
                string multiplierStr = (AreUnitsMetric(base.UnitConverterWrapper)) ? base.ToStr(3.9, true) : base.ToStr(16, true);
                // The alternative multiplier is picked by units here and not stored in a field
                // like k_c. 3.9 pairs with metric and 16 with imperial.
                nBasicEquationPart = FormulasBlock.GetNewFormula("N_b = " + multiplierStr + " \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot h_{ef}^{5/3}",
                                                  explanationsResourceProvider.GetString("Where").ToLower());
            }
            else
            {
                // The standard form prints k_c from coeffKcStr, which depends on the anchor type
                // given to SetUnitDependantStrings.
                nBasicEquationPart = FormulasBlock.GetNewFormula("N_b = k_c \\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot h_{ef}^{" + ToStr(1.5, true) + "}",
                                                    explanationsResourceProvider.GetString("Where").ToLower());
                // k_c is printed as the preformatted string with no unit. It is the only row in
                // this block not read from ctx.
                coeffKcReasoning = FormulasBlock.GetNewExplanation("k_c=", coeffKcStr, null,
                    explanationsResourceProvider.GetString("kc"));
            }

            // The λ_a, f_c' and passed-in h_ef rows follow k_c in both branches. In the
            // alternative branch they start the list.
            string lambdaAReasoning = FormulasBlock.GetNewExplanation("\\lambda_a=", ToStr(ctx.lambdaA, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("lambdaA"));
            string fcReasoning = FormulasBlock.GetNewExplanation("f_c'=",
                 ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fc"));

            // The "Nbr" label sits outside the list, like the labels of the other composite
            // explanations.
            return explanationsResourceProvider.GetString("Nbr") +
                FormulasBlock.UlWrapper(nBasicEquationPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(coeffKcReasoning + lambdaAReasoning + fcReasoning + hefExplanation)));
        }

        /// <summary>
        /// Gets formula for anchors resistance for pullout failure under tension
        /// </summary>
        public override string GetConcretePulloutResistanceFormula(BoltCheckResData ctx)
        {
            // Both branches compare ctx.ConcretePullOutResistance against the single anchor force
            // N_f. Only the header reference, the equation and the rows differ.
            var times = (ctx.UnityCheckConcretePullOutRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            // Reinforcement anchors are checked through development length, with capacity scaled
            // by (h_emb + 0.5·d_b)/l_dh. Other anchors use the ψ_c,P·N_p form.
            if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
            {
                // The reinforcement branch uses its own pullout reference, and the other branch
                // uses the pullout strength reference.
                formulas.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.ReinforcementPullout));
                // Example of the scaling shown: h_emb = 300, d_b = 20 and l_dh = 400 give (300 +
                // 0.5·20)/400 = 310/400 = 0.775 of A_s·f_y.
                formulas.NewEquation("\\phi N_{pn} = \\phi \\cdot A_{s} \\cdot f_{y} \\cdot \\frac{h_{emb} + " + ToStr(0.5, true) + " \\cdot d_{b}}{l_{dh}} =",
                            ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr,
                            times, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{s} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                            explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                             explanationsResourceProvider.GetString("fya"));
                // h_emb, d_b and l_dh are listed because all three appear in the ratio of the
                // equation.
                formulas.AddNewExplanation("h_{emb}=", ToStr(ctx.Hemb, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("EmbedmentDepth"));
                formulas.AddNewExplanation("d_{b}=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                    explanationsResourceProvider.GetString("AnchorDiameter"));
                // l_dh is read from the reinforcement sub-result, and its explanation depends on
                // the concrete edition through GetDevelopmentLengthBlock.
                formulas.AddNewExplanation("l_{dh} =", ToStr(ctx.ReinforcementAnchorCheckResData.RequiredDevelopmentLength, ConverterType.Thickness), LengthUnitStr,
                            GetDevelopmentLengthBlock(ctx), true);
            }
            else
            {
                formulas.NewHeader(explanationsResourceProvider.GetString("PulloutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.PulloutStrength));
                // The ψ_a fragment in the equation and the ψ_a row below use the same test, so
                // they appear together or not at all.
                string psiaFormulaTermPart = string.Empty;
                if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
                {
                    psiaFormulaTermPart = " \\cdot \\psi_{a}";
                }
                formulas.NewEquation("\\phi N_{pn} = \\phi" + psiaFormulaTermPart + " \\cdot \\psi_{c,P} \\cdot N_p =",
                    ToStr(ctx.ConcretePullOutResistance, ConverterType.Force), ForceUnitStr,
                    times, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
                {
                    formulas.AddNewExplanation("\\psi_{a} =", ToStr(ctx.ModificationFactorForAnchorsInTension, ConverterType.ForThickness), null,
                        sharedSettingsResourceProvider.GetString("StrengthModificationFactorForAnchorsInTension"));
                }
                formulas.AddNewExplanation("\\psi_{c,P} =", ToStr(ctx.PsiCp, ConverterType.ForThickness), null,
                             explanationsResourceProvider.GetString("phiCp"));
                // N_p prints ctx.Npr, and its explanation picks the hooked or the bearing formula
                // by anchor type.
                formulas.AddNewExplanation("N_p =", ToStr(ctx.Npr, ConverterType.Force), ForceUnitStr,
                             GetPulloutStrengthInTension(ctx), true);
            }

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// The development length text depends on the concrete edition. An edition without a
        /// builder throws instead of printing a formula for another edition.
        /// </summary>
        private string GetDevelopmentLengthBlock(BoltCheckResData ctx)
        {
            // The builder is chosen by concrete edition. The metric or imperial coefficients are
            // then chosen inside each builder.
            return CodeEditionData.ConcreteEdition switch
            {
                ConcreteCodeEdition.ACI2014 => GetDevelopmentLengthBlockEdition14(ctx),
                ConcreteCodeEdition.ACI2019 => GetDevelopmentLengthBlockEdition19(ctx),
                ConcreteCodeEdition.ACI2025 => GetDevelopmentLengthBlockEdition25(ctx),
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(CodeEditionData.ConcreteEdition),
            };
        }

        /// <summary>
        /// Shows l_dh as the largest of three terms: the factored expression times d_b, 8·d_b and
        /// the fixed minimum.
        /// </summary>
        private string GetDevelopmentLengthBlockEdition14(BoltCheckResData ctx)
        {
            // In metric the 0.24 factor sits in the numerator; in imperial the 50 sits in the
            // denominator. Exactly one of the two fragments is non-empty.
            string coeffBigPart = AreUnitsMetric(UnitConverterWrapper) ? ToStr(0.24, true) + " \\cdot " : string.Empty;
            string coeffSmallPart = AreUnitsMetric(UnitConverterWrapper) ? string.Empty : ToStr(50.0, true) + " \\cdot ";
            // The last bound is 6 inches converted to meters and then formatted as a thickness, so
            // it shows in the user's length unit.
            string dlFormulaPart = FormulasBlock.GetNewFormula("l_{dh} = \\max( \\frac{" + coeffBigPart + "f_{y} \\cdot \\psi_{e} \\cdot \\psi_{c} \\cdot \\psi_{r}}" +
                     "{" + coeffSmallPart + "\\lambda \\cdot \\sqrt{f_c'}} \\cdot d_{b} ; 8 \\cdot d_{b} ; " + ToStr(GenericCalculatorCommon.InchesToMeters(6.0), ConverterType.Thickness) + " )",
                explanationsResourceProvider.GetString("Where").ToLower());
            // The rows list the symbols of the formula in order: f_y, ψ_e, ψ_c, ψ_r, λ, f_c' and
            // d_b.
            string fyaPart = FormulasBlock.GetNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fya"));
            // Factor rows in the development length builders pass string.Empty as the unit, and
            // every factor is read from ctx.ReinforcementAnchorCheckResData.
            string psieFactorPart = FormulasBlock.GetNewExplanation("\\psi_{e} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiEpoxy, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorEpoxy"));
            string psicFactorPart = FormulasBlock.GetNewExplanation("\\psi_{c} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiCover, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorCover"));
            string psiRFactorPart = FormulasBlock.GetNewExplanation("\\psi_{r} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiConfiningReinforcement, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorConfiningReinforcement"));
            string lambdaFactorPart = FormulasBlock.GetNewExplanation("\\lambda =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorLambdaLightweight, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorLightweight"));
            string fcPart = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                explanationsResourceProvider.GetString("fc"));
            string dbPart = FormulasBlock.GetNewExplanation("d_{b}=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                explanationsResourceProvider.GetString("AnchorDiameter"));

            return explanationsResourceProvider.GetString("DevelopmentLength") +
                FormulasBlock.UlWrapper(dlFormulaPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(fyaPart + psieFactorPart + psicFactorPart + psiRFactorPart + lambdaFactorPart + fcPart + dbPart)));
        }

        private string GetDevelopmentLengthBlockEdition19(BoltCheckResData ctx)
        {
            // This edition uses d_b^1.5 and a single coefficient in the denominator, unlike the
            // other two editions.
            string coeffPart = AreUnitsMetric(UnitConverterWrapper) ? ToStr(23.0, true) + " \\cdot " : ToStr(55.0, true) + " \\cdot ";
            // Example of the second bound: d_b = 25 gives 8·d_b = 200, so l_dh is shown as at
            // least 200 in that length unit, whatever the first term gives.
            string dlFormulaPart = FormulasBlock.GetNewFormula("l_{dh} = \\max( \\frac{f_{y} \\cdot \\psi_{e} \\cdot \\psi_{r} \\cdot \\psi_{o} \\cdot \\psi_{c}}" +
                    "{" + coeffPart + "\\lambda \\cdot \\sqrt{f_c'}} \\cdot d_{b}^{1.5}; 8 \\cdot d_{b} ; " + ToStr(GenericCalculatorCommon.InchesToMeters(6.0), ConverterType.Thickness) + " )",
                    explanationsResourceProvider.GetString("Where").ToLower());
            string fyaPart = FormulasBlock.GetNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fya"));
            string psieFactorPart = FormulasBlock.GetNewExplanation("\\psi_{e} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiEpoxy, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorEpoxy"));
            string psirFactorPart = FormulasBlock.GetNewExplanation("\\psi_{r} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiConfiningReinforcement, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorConfiningReinforcement"));
            // This edition fills ψ_o from FactorPsiCover and ψ_c from FactorPsiConcreteStrength,
            // while the 2014 builder shows FactorPsiCover as ψ_c. The pairing of symbols and
            // fields differs per edition.
            string psioFactorPart = FormulasBlock.GetNewExplanation("\\psi_{o} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiCover, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorLocation"));
            string psicFactorPart = FormulasBlock.GetNewExplanation("\\psi_{c} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiConcreteStrength, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorCover"));
            string lambdaFactorPart = FormulasBlock.GetNewExplanation("\\lambda =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorLambdaLightweight, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorLightweight"));
            string fcPart = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                explanationsResourceProvider.GetString("fc"));
            string dbPart = FormulasBlock.GetNewExplanation("d_{b}=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                explanationsResourceProvider.GetString("AnchorDiameter"));

            return explanationsResourceProvider.GetString("DevelopmentLength") +
                FormulasBlock.UlWrapper(dlFormulaPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(fyaPart + psieFactorPart + psirFactorPart + psioFactorPart + psicFactorPart + lambdaFactorPart + fcPart + dbPart)));
        }

        /// <summary>
        /// Same layout and the same unit coefficients as the 2014 builder, with ψ_s and ψ_cc in
        /// place of ψ_c.
        /// </summary>
        private string GetDevelopmentLengthBlockEdition25(BoltCheckResData ctx)
        {
            string coeffBigPart = AreUnitsMetric(UnitConverterWrapper) ? ToStr(0.24, true) + " \\cdot " : string.Empty;
            string coeffSmallPart = AreUnitsMetric(UnitConverterWrapper) ? string.Empty : ToStr(50.0, true) + " \\cdot ";
            string dlFormulaPart = FormulasBlock.GetNewFormula("l_{dh} = \\max( \\frac{" + coeffBigPart + "f_{y} \\cdot \\psi_{e} \\cdot \\psi_{s} \\cdot \\psi_{cc} \\cdot \\psi_{r}}" +
                     "{" + coeffSmallPart + "\\lambda \\cdot \\sqrt{f_c'}} \\cdot d_{b} ; 8 \\cdot d_{b} ; " + ToStr(GenericCalculatorCommon.InchesToMeters(6.0), ConverterType.Thickness) + " )",
                explanationsResourceProvider.GetString("Where").ToLower());
            string fyaPart = FormulasBlock.GetNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fya"));
            string psieFactorPart = FormulasBlock.GetNewExplanation("\\psi_{e} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiEpoxy, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorEpoxy"));
            // ψ_s is read from FactorPsiSize, which no other development length builder shows.
            string psisFactorPart = FormulasBlock.GetNewExplanation("\\psi_{s} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiSize, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorSize"));
            // ψ_cc is read from FactorPsiCover, the field the 2014 builder shows as ψ_c.
            string psiccFactorPart = FormulasBlock.GetNewExplanation("\\psi_{cc} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiCover, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorCover"));
            string psiRFactorPart = FormulasBlock.GetNewExplanation("\\psi_{r} =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorPsiConfiningReinforcement, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorConfiningReinforcement"));
            string lambdaFactorPart = FormulasBlock.GetNewExplanation("\\lambda =", ToStr(ctx.ReinforcementAnchorCheckResData.FactorLambdaLightweight, ConverterType.ForThickness), string.Empty,
                 explanationsResourceProvider.GetString("ModificationFactorLightweight"));
            string fcPart = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fc"));
            string dbPart = FormulasBlock.GetNewExplanation("d_{b}=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                 explanationsResourceProvider.GetString("AnchorDiameter"));

            return explanationsResourceProvider.GetString("DevelopmentLength") +
                FormulasBlock.UlWrapper(dlFormulaPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(fyaPart + psieFactorPart + psisFactorPart + psiccFactorPart + psiRFactorPart + lambdaFactorPart + fcPart + dbPart)));
        }

        /// <summary>
        /// Hooked anchors use 0.9·f_c'·e_h·d_a, and all other anchor types use 8·A_brg·f_c'. fcPart
        /// is shared by both explanations.
        /// </summary>
        private string GetPulloutStrengthInTension(BoltCheckResData ctx)
        {
            // Assigned first with the bare formula, then replaced by the labelled list that
            // contains it.
            string npBasicEquationPart;
            string fcPart = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                  explanationsResourceProvider.GetString("fc"));
            if (AnchorCalculatorHelper.IsHookAnchor(ctx.AnchorType))
            {
                // Example: f_c' = 30, e_h = 100 and d_a = 20 give 0.9·30·100·20 = 54000 in the
                // force unit of those inputs.
                npBasicEquationPart = FormulasBlock.GetNewFormula("N_{pr} = " + ToStr(0.9, true) + " \\cdot f_c' \\cdot e_{h} \\cdot d_{a}",
                                      explanationsResourceProvider.GetString("Where").ToLower());
                string ehPart = FormulasBlock.GetNewExplanation("e_{h}=", ToStr(ctx.HookLength, ConverterType.Thickness), LengthUnitStr,
                                    explanationsResourceProvider.GetString("HookLength"));
                string daPart = FormulasBlock.GetNewExplanation("d_{a}=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                                    explanationsResourceProvider.GetString("AnchorDiameter"));

                npBasicEquationPart = explanationsResourceProvider.GetString("BasicPulloutStrengthHookedAnchor") +
                    FormulasBlock.UlWrapper(npBasicEquationPart +
                        FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fcPart + ehPart + daPart)));
            }
            else
            {
                // Example: A_brg = 1000 and f_c' = 30 give 8·1000·30 = 240000 in the force unit of
                // those inputs.
                npBasicEquationPart = FormulasBlock.GetNewFormula("N_{pr} = 8 \\cdot A_{brg} \\cdot f_c'",
                                      explanationsResourceProvider.GetString("Where").ToLower());
                // A_brg is read from ctx.Abrg, the same value the blowout section prints as A_bgr.
                string abrgPart = FormulasBlock.GetNewExplanation("A_{brg}=", ToStr(ctx.Abrg, ConverterType.Area), AreaUnitStr,
                                    explanationsResourceProvider.GetString("Abrg"));
                npBasicEquationPart = explanationsResourceProvider.GetString("Npr") +
                    FormulasBlock.UlWrapper(npBasicEquationPart +
                        FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(abrgPart + fcPart)));
            }
            return npBasicEquationPart;
        }

        /// <summary>
        /// Gets formula for anchors resistance for blowout failure under tension
        /// </summary>
        public override string GetConcreteBlowoutResistanceFormula(BoltCheckResData ctx)
        {
            // The blowout equation multiplies r_c into φ·N_sbg. The r_c explanation is added
            // before N_sbg, matching their order in the equation.
            var times = (ctx.UnityCheckConcreteEdgefailureRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            // The section compares against the single anchor force N_f, like the steel tension and
            // pullout sections.
            formulas.NewHeader(explanationsResourceProvider.GetString("SidefaceBlowoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.SideFaceBlowout));
            // The printed resistance is ctx.ConcreteEdgeFailureResistance. The r_c and φN_sbg rows
            // show their own stored values and are not multiplied here.
            formulas.NewEquation("\\phi N_{sb} = r_c \\cdot \\phi \\cdot N_{sbg} =",
                ToStr(ctx.ConcreteEdgeFailureResistance, ConverterType.Force), ForceUnitStr,
                times, "N_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);

            // r_c is the smaller of the two ratios, clamped to [0.5, 1]. For example, c_a2 = c_a1
            // and s = 3·c_a1 give min(0.5, 0.75) = 0.5.
            string rcFormulasPart = FormulasBlock.GetNewFormula("r_c = \\text{min}(\\frac{1 + \\frac{c_{a2}}{c_{a1}}}{4}, \\frac{1 + \\frac{s}{6 \\cdot c_{a1}}}{2}), \\space"
                + ToStr(0.5, true) + "\\space \\le r_c \\le1",
                 explanationsResourceProvider.GetString("Where").ToLower());
            // c_a1 and c_a2 here are the minimum and maximum edge distances, and s is the minimum
            // spacing.
            string ca1part = FormulasBlock.GetNewExplanation("c_{a1} =", ToStr(ctx.CaMin, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("ca1"));
            // c_a2 is ctx.CaMax, the same maximum edge distance that the tension breakout section
            // shows as c_a,max.
            string ca2part = FormulasBlock.GetNewExplanation("c_{a2} =", ToStr(ctx.CaMax, ConverterType.Thickness), LengthUnitStr,
                explanationsResourceProvider.GetString("ca2"));
            string sPart = FormulasBlock.GetNewExplanation("s =", ToStr(ctx.S_AncMin, ConverterType.Thickness), LengthUnitStr,
                explanationsResourceProvider.GetString("s"));
            string rcReasoning = explanationsResourceProvider.GetString("ancEdgeRedFactor") +
                FormulasBlock.UlWrapper(rcFormulasPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(ca1part + ca2part + sPart)));
            // ctx.SideFaceReduction is the printed value. The formula and inputs above only
            // explain it.
            formulas.AddNewExplanation("r_c =", ToStr(ctx.SideFaceReduction, ConverterType.ForThickness), null, rcReasoning, true);

            // Empty unless strength modification factors apply, so the inner formula stays
            // well-formed without ψ_a.
            string alphasSbPart = string.Empty;

            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                alphasSbPart = " \\cdot \\psi_{a}";
            }

            // The coefficient comes from coeffSbStr, 13 in metric and 160 in imperial, set by
            // SetUnitDependantStrings.
            string nsbgFormula = FormulasBlock.GetNewFormula("\\phi N_{sb} = \\phi" + alphasSbPart + " \\cdot " + coeffSbStr + " \\cdot c_{a1} \\cdot " +
                        "\\sqrt{A_{bgr}} \\cdot \\sqrt{f_c'}",
                        explanationsResourceProvider.GetString("Where").ToLower());

            // These rows explain the inner formula, so they nest under the φN_sbg row rather than
            // sitting in the section's main list.
            string phiNsbReasoning = FormulasBlock.GetNewExplanation("\\phi =", ToStr(ctx.Phi, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("phi"));
            string psiaNsbReasoning = string.Empty;
            // Same test as the formula fragment, keeping the ψ_a term and its row together.
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                psiaNsbReasoning = FormulasBlock.GetNewExplanation("\\psi_{a} =", ToStr(ctx.ModificationFactorForAnchorsInTension, ConverterType.ForThickness), null,
                                       sharedSettingsResourceProvider.GetString("StrengthModificationFactorForAnchorsInTension"));
            }
            string abgrReasoning = FormulasBlock.GetNewExplanation("A_{bgr} =", ToStr(ctx.Abrg, ConverterType.Area), AreaUnitStr,
                explanationsResourceProvider.GetString("Abrg"));
            string fcReasoning = FormulasBlock.GetNewExplanation("f_c'=",
                 ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                 explanationsResourceProvider.GetString("fc"));

            // The "Nsbr" label comes first, then the nested formula and rows. The whole block
            // becomes the explanation of ctx.Nsb.
            string phiNsbgReasoning = explanationsResourceProvider.GetString("Nsbr") +
                FormulasBlock.UlWrapper(nsbgFormula + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(phiNsbReasoning + psiaNsbReasoning + abgrReasoning + fcReasoning)));
            // The row label is φN_sbg, and its value is ctx.Nsb.
            formulas.AddNewExplanation("\\phi N_{sbg} =", ToStr(ctx.Nsb, ConverterType.Force), ForceUnitStr, phiNsbgReasoning, true);

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
        #endregion

        #region Shear steel
        /// <summary>
        /// Gets formula for anchors resistance for steel failure under shear
        /// </summary>
        public override string GetAnchorSteelShearResistanceFormula(BoltCheckResData ctx)
        {
            // Compares against the single anchor shear force V. φ in every branch is ctx.PhiShear,
            // not the tension ctx.Phi.
            var times = (ctx.UnityCheckShearRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            // The reference is picked by anchor type before the mortar test, so an anchor in
            // mortar still gets the reference of its own type.
            string reference = AnchorsHelper.GetAmericanShearResistanceCodeReference(base.CodeReferenceProvider, ctx.AnchorType);
            formulas.NewHeader(explanationsResourceProvider.GetString("ShearRes"), reference);
            // Mortar contact is tested before the anchor type, so an anchor set in mortar always
            // gets the r_m = 0.8 form, whatever its type.
            if (ctx.BasePlateContactType.Equals(BasePlateContactType.Mortar))
            {
                // Example of the shown product: r_m = 0.8 together with the 0.6 factor gives 0.48
                // times φ·A_se,V·f_uta.
                formulas.NewEquation("\\phi V_{sa} = r_m \\cdot \\phi \\cdot" + ToStr(0.6, true) + "\\cdot A_{se,V} \\cdot f_{uta} =",
                    ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
                    times, "V =",
                    ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                // r_m is printed as a constant 0.8 rather than read from the result data.
                formulas.AddNewExplanation("r_m =", ToStr(0.8, true), null, explanationsResourceProvider.GetString("MortarJointFactor"));
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{se,V} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr,
                    GetSpecifiedTensileStrengthBlock(ctx), true);
            }
            else if (AnchorCalculatorHelper.IsStraightAnchor(ctx.AnchorType) ||
                    AnchorCalculatorHelper.IsWasherPlateOrHookAnchor(ctx.AnchorType))
            {
                // Straight, washer plate and hook anchors share this form, and the mortar test
                // above takes precedence over it.
                formulas.NewEquation("\\phi V_{sa} = \\phi \\cdot " + ToStr(0.6, true) + " \\cdot A_{se,V} \\cdot f_{uta} =",
                    ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
                    times, "V =",
                    ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{se,V} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr,
                    GetSpecifiedTensileStrengthBlock(ctx), true);
            }
            else if (AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType))
            {
                // Headed studs have no 0.6 factor in their steel shear formula.
                formulas.NewEquation("\\phi V_{sa} = \\phi \\cdot A_{se,V} \\cdot f_{uta} =",
                    ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
                    times, "V =",
                    ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{se,V} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{uta} =", ToStr(ctx.Futa, ConverterType.Stress), StressUnitStr,
                    GetSpecifiedTensileStrengthBlock(ctx), true);
            }
            else if (AnchorCalculatorHelper.IsReinforcementAnchor(ctx.AnchorType))
            {
                // Reinforcement anchors keep the 0.6 factor but use A_s·f_y, so
                // GetSpecifiedTensileStrengthBlock is not called.
                formulas.NewEquation("\\phi V_{sa} = \\phi \\cdot " + ToStr(0.6, true) + " \\cdot A_{s} \\cdot f_{y} =",
                    ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
                    times, "V =",
                    ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);
                formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
                formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
                formulas.AddNewExplanation("A_{s} =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr,
                    explanationsResourceProvider.GetString("AseNV"));
                formulas.AddNewExplanation("f_{y} =", ToStr(ctx.ConnectorFy, ConverterType.Stress), StressUnitStr,
                    explanationsResourceProvider.GetString("fya"));
            }

            // An anchor type that matches none of the branches and is not in mortar reaches this
            // point with only the header.
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
        #endregion

        #region Shear concrete
        public override string GetShearBreakoutResistanceFormula(BoltCheckResData ctx)
        {
            // A zero breakout resistance is treated like a failed check, so no equation is printed
            // that would divide by or compare against zero.
            if (ctx.ConcreteConeCheckInShearFailed || ctx.ConcreteShearBreakOutResistance == 0.0)
            {
                return string.Empty;
            }
            // Compares against V_g from ctx.CriticalSegmentShearConeBreakoutForce.
            var times = (ctx.UnityCheckConcreteShearBreakOutRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutCheck"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.ShearBreakoutStrength));
            // The shear note uses ctx.ListOfAvcAnchorIDs, the group taken for shear breakout,
            // which can differ from the tension group.
            formulas.NewPlainHtml(CommonFormulas.GetNoteForGroupOfAnchors(explanationsResourceProvider.GetString("ShearBreakoutGroupCheck_AM"), ctx.ListOfAvcAnchorIDs), true);
            string psiaFormulaTermPart = string.Empty;
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                psiaFormulaTermPart = " \\cdot \\psi_{a}";
            }
            // Factor order in the equation is area ratio, optional ψ_a, ψ_ec,V, ψ_ed,V, ψ_c,V,
            // ψ_h,V, ψ_α,V and V_br. The rows below follow that order and end with V_b.
            formulas.NewEquation("\\phi V_{cbg} = \\phi \\cdot \\frac{A_{Vc}}{A_{Vc0}}" + psiaFormulaTermPart + " \\cdot \\psi_{ec,V} \\cdot \\psi_{ed,V} " +
                    "\\cdot \\psi_{c,V} \\cdot \\psi_{h,V} \\cdot \\psi_{\\alpha,V} \\cdot V_{br} =",
                    ToStr(ctx.ConcreteShearBreakOutResistance, ConverterType.Force), ForceUnitStr,
                    times, "V_g =",
                    ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulas.AddNewExplanation("V_g =", ToStr(ctx.CriticalSegmentShearConeBreakoutForce, ConverterType.Force), ForceUnitStr,
                explanationsResourceProvider.GetString("Vg"));
            formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));

            formulas.AddNewExplanation("A_{Vc} =", ToStr(ctx.Avc, ConverterType.Area), AreaUnitStr,
                            explanationsResourceProvider.GetString("Avc"));
            formulas.AddNewExplanation("A_{Vc0} =", ToStr(ctx.Avc0, ConverterType.Area), AreaUnitStr,
                            explanationsResourceProvider.GetString("Avc0"));
            if (GenericCalculatorAISC.UseStrengthModificationFactorsForAnchors(codeEditionData))
            {
                // This row shows the shear factor ctx.ModificationFactorForAnchorsInShear, not the
                // tension factor used in the tension sections.
                formulas.AddNewExplanation("\\psi_{a} =", ToStr(ctx.ModificationFactorForAnchorsInShear, ConverterType.ForThickness), null,
                    sharedSettingsResourceProvider.GetString("StrengthModificationFactorForAnchorsInShear"));
            }

            // Example: e_V' = 0 gives 1, and e_V' = 1.5·c_a1 gives 1/(1 + 3/3) = 0.5.
            string psiecvReasoningPart = FormulasBlock.GetNewFormula("\\psi_{ec,V} = \\frac{1}{1 + \\frac{2 \\cdot e_V'}{3 \\cdot c_{a1}}}",
                explanationsResourceProvider.GetString("Where").ToLower());
            string eVPart = FormulasBlock.GetNewExplanation("e_V' =", ToStr(ctx.EccV, ConverterType.Thickness), LengthUnitStr,
                explanationsResourceProvider.GetString("eV"));
            string ca1Reasoning;
            // A non-zero c_a,red switches to the c_a1,0 − c_a,red form. ca1Reasoning is then
            // reused in the ψ_ec,V, ψ_ed,V and V_b explanations.
            if (ctx.CaReduction != 0)
            {
                string ca1Part = FormulasBlock.GetNewExplanation("c_{a1} = c_{a1,0} - c_{a,red} =", ToStr(ctx.CaNorm, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("ca1LoadDirectionReduced"),
                    explanationsResourceProvider.GetString("Where").ToLower());
                // When c_a1 was limited in the A_Vc calculation, the text shows the bound
                // max(h_a/1.5, c_a2,max/1.5, s/3) and adds c_a2,max and s. Otherwise those parts
                // are empty.
                string ca10part = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewConstrainedExplanation("c_{a1,0}=", ToStr(ctx.CaNorm, ConverterType.Thickness), LengthUnitStr,
                "\\le \\text{max} \\left( \\frac{h_a}{" + ToStr(1.5, true) + "}, \\frac{c_{a2,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)",
                    explanationsResourceProvider.GetString("ca1LoadDirection")) :
                    FormulasBlock.GetNewExplanation("c_{a1,0}=", ToStr(ctx.CaNorm, ConverterType.Thickness), LengthUnitStr,
                         explanationsResourceProvider.GetString("ca1LoadDirection"));
                // The reduction is printed from ctx.CaReduction, the same value whose non-zero
                // test selects this branch.
                string ca1redpart = FormulasBlock.GetNewExplanation("c_{a,red} =", ToStr(ctx.CaReduction, ConverterType.Thickness), LengthUnitStr,
                      explanationsResourceProvider.GetString("ca1Reduction"));
                // c_a2,max and s are shown only when c_a1 was limited, because only then does the
                // constrained c_a1,0 text refer to them.
                string ca2maxpart = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewExplanation("c_{a2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("c2max")) : string.Empty;
                // s here is ctx.SpacingShearBreakout, not one of the spacings shown in the tension
                // sections.
                string spacingpart = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SpacingShearBreakout, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("spacingMaxFastenerGroup")) : string.Empty;
                // ca1Reasoning holds the c_a1 row followed by its nested list, ready to be placed
                // inside the later explanation lists.
                ca1Reasoning = ca1Part + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(ca10part + ca1redpart + ca2maxpart + spacingpart));
            }
            else
            {
                // Without a reduction, c_a1 gets the same constrained or plain form as c_a1,0 in
                // the other branch, but labelled c_a1.
                string ca10part = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewConstrainedExplanation("c_{a1}=", ToStr(ctx.CaNorm, ConverterType.Thickness), LengthUnitStr,
                        "\\le \\text{max} \\left( \\frac{h_a}{" + ToStr(1.5, true) + "}, \\frac{c_{a2,max}}{" + ToStr(1.5, true) + "}, \\frac{s}{3} \\right)",
                    explanationsResourceProvider.GetString("ca1LoadDirection")) :
                    FormulasBlock.GetNewExplanation("c_{a1}=", ToStr(ctx.CaNorm, ConverterType.Thickness), LengthUnitStr,
                         explanationsResourceProvider.GetString("ca1LoadDirection"));
                string ca2maxpart = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewExplanation("c_{a2,max}=", ToStr(ctx.CaPerpMax, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("c2max")) : string.Empty;
                string spacingpart = (ctx.IsCa1ReducedInAvcCalculation) ? FormulasBlock.GetNewExplanation("s =", ToStr(ctx.SpacingShearBreakout, ConverterType.Thickness), LengthUnitStr,
                    explanationsResourceProvider.GetString("spacingMaxFastenerGroup")) : string.Empty;
                ca1Reasoning = ca10part + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ca10part + ca2maxpart + spacingpart));
            }
            // The ψ_ec,V list carries e_V' and the full c_a1 explanation.
            string psiecvReasoning = explanationsResourceProvider.GetString("psiEcv") +
                FormulasBlock.UlWrapper(psiecvReasoningPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(eVPart + ca1Reasoning)));
            formulas.AddNewExplanation("\\psi_{ec,V} =", ToStr(ctx.PsiEcv, ConverterType.ForThickness), null, psiecvReasoning, true);

            // For example, c_a2 = 1.5·c_a1 gives 0.7 + 0.3 = 1, and smaller c_a2 lowers the
            // factor.
            string psiedvReasoningPart = FormulasBlock.GetNewFormula("\\psi_{ed,V} =" + ToStr(0.7, true) + " + " + ToStr(0.3, true) +
                       "\\cdot \\frac{c_{a2}}{" + ToStr(1.5, true) + "\\cdot c_{a1}} \\le 1",
                explanationsResourceProvider.GetString("Where").ToLower());
            // c_a2 is ctx.CaPerp. The c_a2,max row shown under c_a1 reads the separate
            // ctx.CaPerpMax.
            string ca2part = FormulasBlock.GetNewExplanation("c_{a2}=", ToStr(ctx.CaPerp, ConverterType.Thickness), LengthUnitStr,
                explanationsResourceProvider.GetString("ca2LoadDirection"));
            // The whole c_a1 explanation is repeated before c_a2, so the same c_a1 text appears in
            // the ψ_ec,V, ψ_ed,V and V_b lists.
            string psiEdvReasoning = explanationsResourceProvider.GetString("psiEdv") +
                FormulasBlock.UlWrapper(psiedvReasoningPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(ca1Reasoning + ca2part)));
            formulas.AddNewExplanation("\\psi_{ed,V} =", ToStr(ctx.PsiEdv, ConverterType.ForThickness), null, psiEdvReasoning, true);
            // ψ_c,V, like ψ_c,N, gets only a sentence and its value.
            formulas.AddNewExplanation("\\psi_{c,V} =", ToStr(ctx.PsiCv, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("psiCv"));

            // For example, h_a = 1.5·c_a1 gives 1, and thinner members raise the factor.
            string psihvReasoningPart = FormulasBlock.GetNewFormula("\\psi_{h,V} = \\sqrt{\\frac{" + ToStr(1.5, true) + "\\cdot c_{a1}}{h_a}} \\ge 1",
                explanationsResourceProvider.GetString("Where").ToLower());
            // h_a is read from ctx.Hc.
            string haPart = FormulasBlock.GetNewExplanation("h_a=", ToStr(ctx.Hc, ConverterType.Thickness), LengthUnitStr,
                explanationsResourceProvider.GetString("ha_AM"));
            string psiHvReasoning = explanationsResourceProvider.GetString("psiHv") +
                FormulasBlock.UlWrapper(psihvReasoningPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(haPart)));
            formulas.AddNewExplanation("\\psi_{h,V} =", ToStr(ctx.PsiHv, ConverterType.ForThickness), null, psiHvReasoning, true);

            // For example, α_V = 0 gives 1 and α_V = 90° gives 2.
            string psiAlphaVReasoningPart = FormulasBlock.GetNewFormula("\\psi_{\\alpha,V} = \\sqrt{\\frac{1}{(\\cos \\alpha_V)^2 + " +
                                 "(" + ToStr(0.5, true) + " \\cdot \\sin \\alpha_V)^2}}",
                                  explanationsResourceProvider.GetString("Where").ToLower());
            // α_V is formatted with the Angle converter and the angle unit string, the only angle
            // printed in this class.
            string alphaVPart = FormulasBlock.GetNewExplanation("\\alpha_V=", ToStr(ctx.AlphaV, ConverterType.Angle), AngleUnitStr,
                 explanationsResourceProvider.GetString("AlphaV_AM"));
            string psiAlphaVReasoning = explanationsResourceProvider.GetString("psiAlphaV") +
                FormulasBlock.UlWrapper(psiAlphaVReasoningPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(alphaVPart)));
            formulas.AddNewExplanation("\\psi_{\\alpha,V} =", ToStr(ctx.PsiAlphaV, ConverterType.ForThickness), null, psiAlphaVReasoning, true);

            // The V_b coefficients come from coeffVb1Str and coeffVb2Str, which have the same
            // values for ASD and LRFD.
            string vbrReasoningPart = FormulasBlock.GetNewFormula("V_b = \\text{min}(" +
                 coeffVb1Str + "\\cdot (\\frac{l_e}{d_a})^{" + ToStr(0.2, true) + "}\\cdot \\lambda_a \\cdot \\sqrt{d_a} \\cdot \\sqrt{f_c'} \\cdot c_{a1}^{" + ToStr(1.5, true) + "}," +
                    coeffVb2Str + "\\cdot \\lambda_a \\cdot \\sqrt{f_c'} \\cdot c_{a1}^{" + ToStr(1.5, true) + "})",
                explanationsResourceProvider.GetString("Where").ToLower());
            // l_e is ctx.ShearBearingLength, and together with d_a it forms the (l_e/d_a)^0.2 term
            // of the first bound. For example, l_e/d_a = 8 gives about 1.52.
            string lePart = FormulasBlock.GetNewExplanation("l_e=", ToStr(ctx.ShearBearingLength, ConverterType.Thickness), LengthUnitStr,
                 explanationsResourceProvider.GetString("effLen"));
            string daPart = FormulasBlock.GetNewExplanation("d_a=", ToStr(ctx.ConnectorDiameter, ConverterType.Length), ThicknessUnitStr,
                 explanationsResourceProvider.GetString("dAnc"));
            string lambdaAPart = FormulasBlock.GetNewExplanation("\\lambda_a=", ToStr(ctx.lambdaA, ConverterType.ForThickness), null,
                 explanationsResourceProvider.GetString("lambdaA"));
            string fcPart = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr,
                explanationsResourceProvider.GetString("fc"));
            // The c_a1 explanation is reused once more, at the end of the V_b list.
            string vbrreasoning = explanationsResourceProvider.GetString("Vb") +
                FormulasBlock.UlWrapper(vbrReasoningPart + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(lePart + daPart + lambdaAPart + fcPart + ca1Reasoning)));
            formulas.AddNewExplanation("V_b =", ToStr(ctx.Vbr, ConverterType.Force), ForceUnitStr,
                vbrreasoning, true);

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        public override string GetConcretePryoutResistanceFormula(BoltCheckResData ctx)
        {
            // The relation sign comes from the pryout unity check, with the same threshold of 1.0
            // as the other resistance sections.
            var times = (ctx.UnityCheckPryOutfailureResistanceRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            var formulas = new FormulasBlock();
            formulas.NewHeader(explanationsResourceProvider.GetString("PryoutRes"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.PryoutStrength));
            // A fixed group note, without the anchor ID list that the breakout sections add.
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("PryoutGroupCheck"), true);
            // Pryout compares against ctx.ShearBreakOutForce, while shear breakout uses the
            // critical segment force. The two V_g values can differ.
            formulas.NewEquation("\\phi V_{cp} = \\phi \\cdot k_{cp} \\cdot N_{cp} =",
                ToStr(ctx.ConcretePryOutfailureResistance, ConverterType.Force), ForceUnitStr,
                times, "V_g =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulas.AddNewExplanation("\\phi =", ToStr(ctx.PhiShear, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("phi"));
            // k_cp and N_cp are printed as stored values with no formula for either.
            formulas.AddNewExplanation("k_{cp} =", ToStr(ctx.CoeffKcp, ConverterType.ForThickness), null, explanationsResourceProvider.GetString("kcp"));
            formulas.AddNewExplanation("N_{cp} =", ToStr(ctx.Ncp, ConverterType.Force), ForceUnitStr,
                explanationsResourceProvider.GetString("Ncp"));
            formulas.AddNewExplanation("V_g =", ToStr(ctx.ShearBreakOutForce, ConverterType.Force), ForceUnitStr,
                explanationsResourceProvider.GetString("Vg"));

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
        #endregion

        #region Interaction
        /// <summary>
        /// Shows U_tt and U_ts, the maximum tension and shear unity checks, combined into the
        /// printed total ctx.InteractionTensionShear.
        /// </summary>
        public override string GetTensionShearInteractionFormula(BoltCheckResData ctx)
        {
            // Interaction results print as ≤ or >, the reverse of the resistance sections, because
            // here the value is a utilisation compared against 1.
            var times = (ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            // The right side is the literal 1 with no label or unit, so the equation reads as the
            // total against 1.
            var formulas = new FormulasBlock();
            formulas.NewHeader(explanationsResourceProvider.GetString("Interaction"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.TensionShearInteraction));
            // Tension and shear utilisations are combined with the exponent 5/3. For example, 0.6
            // and 0.6 give about 0.85 each, about 0.85·2 ≈ 0.85+0.85 = 1.70 > 1? No: 0.6^(5/3) ≈
            // 0.43, sum ≈ 0.85 ≤ 1.
            formulas.NewEquation("{U_{tt}}^{5/3} + {U_{ts}}^{5/3} =",
                ToStr(ctx.InteractionTensionShear, ConverterType.ForThickness), null,
                times, null, ToStr(1.0, true), null);
            // Example: U_tt = 1.0 and U_ts = 0.5 give 1 + 0.315 ≈ 1.32, so the relation prints >
            // and the check is exceeded.
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            formulas.AddNewExplanation("U_{tt} =", ToStr(ctx.UnityCheckTensionMax, ConverterType.ForThickness), null,
                explanationsResourceProvider.GetString("Utt"));
            formulas.AddNewExplanation("U_{ts} =", ToStr(ctx.UnityCheckShearMax, ConverterType.ForThickness), null,
               explanationsResourceProvider.GetString("Uts"));

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        public override string GetTensionShearSteelInteractionFormula(BoltCheckResData ctx)
        {
            // Uses the steel-only total ctx.InteractionTensionShearSteelBasic, with the same sign
            // convention as the other interactions.
            var times = (ctx.InteractionTensionShearSteelBasic <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            var formulas = new FormulasBlock();
            formulas.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearSteel"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.InteractionTensionShearSteel));
            // Steel interaction is quadratic. For example, 0.6 and 0.6 give 0.72.
            formulas.NewEquation("\\left( \\frac{N_{ua}}{\\phi N_{sa}} \\right)^2 + \\left( \\frac{V_{ua}}{\\phi V_{sa}} \\right)^2 =",
                ToStr(ctx.InteractionTensionShearSteelBasic, ConverterType.ForThickness), null,
                times, null, ToStr(1.0, true), null);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            // The absolute value is shown so a negative tension force still prints as a magnitude.
            formulas.AddNewExplanation("N_{ua} = N_f =", ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), ForceUnitStr,
                explanationsResourceProvider.GetString("NUttSteel"));
            // The resistances are the same values that the steel tension and shear sections print,
            // so each ratio can be traced back to those sections.
            formulas.AddNewExplanation("\\phi N_{sa} =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), ForceUnitStr,
                   explanationsResourceProvider.GetString("Nrks"));
            // The shear force is printed as stored, without the absolute value applied to the
            // tension force.
            formulas.AddNewExplanation("V_{ua} = V =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr,
                explanationsResourceProvider.GetString("VUttSteel"));
            formulas.AddNewExplanation("\\phi V_{sa} =", ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), ForceUnitStr,
                   explanationsResourceProvider.GetString("Vrks"));

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        public override string GetTensionShearConcreteInteractionFormula(BoltCheckResData ctx)
        {

            // The total is read from ctx.InteractionTensionShearConcrete. The five unity checks
            // listed below are the candidates for the two ratios.
            var times = (ctx.InteractionTensionShearConcrete <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            var formulas = new FormulasBlock();
            formulas.NewHeader(explanationsResourceProvider.GetString("InteractionTensShearCrt"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.InteractionTensionShearConcrete));
            // Example: the largest tension ratio 0.7 and the largest shear ratio 0.4 give 0.552 +
            // 0.217 ≈ 0.77, which prints ≤ 1.
            formulas.NewEquation("\\left( \\frac{N_{ua,g}}{\\phi N_{n,cg}} \\right)^{5/3} + \\left( \\frac{V_{ua,g}}{\\phi V_{n,cg}} \\right)^{5/3} =",
                ToStr(ctx.InteractionTensionShearConcrete, ConverterType.ForThickness), null,
                times, null, ToStr(1.0, true), null);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false);
            // These two rows give no value. They only state that each ratio is the largest of the
            // concrete tension and shear utilisations listed below.
            formulas.AddNewExplanation("\\frac{N_{ua,g}}{\\phi N_{n,cg}}",
                null, null, explanationsResourceProvider.GetString("MaxTensionUtCrt"));
            formulas.AddNewExplanation("\\frac{V_{ua,g}}{\\phi V_{n,cg}}",
                null, null, explanationsResourceProvider.GetString("MaxShearUtCrt"));
            // Unity checks are printed with the CheckValue converter and its unit string, unlike
            // the ForThickness format used for the totals.
            formulas.AddNewExplanation("\\frac{N_{fg}}{\\phi N_{cbg}} =",
                ToStr(ctx.UnityCheckConeTensionRes, ConverterType.CheckValue), CheckValueUnitStr,
                explanationsResourceProvider.GetString("CrtBreakoutFailure"));
            formulas.AddNewExplanation("\\frac{N_f}{\\phi N_{pn}} =",
                ToStr(ctx.UnityCheckConcretePullOutRes, ConverterType.CheckValue), CheckValueUnitStr,
                explanationsResourceProvider.GetString("CrtPulloutFailure"));
            formulas.AddNewExplanation("\\frac{N_f}{\\phi N_{sb}} =",
                ToStr(ctx.UnityCheckConcreteEdgefailureRes, ConverterType.CheckValue), CheckValueUnitStr,
                explanationsResourceProvider.GetString("CrtBlowoutFailure"));
            // Shear breakout and pryout are the two shear candidates, listed after the three
            // tension ones.
            formulas.AddNewExplanation("\\frac{V_g}{\\phi V_{cbg}} =",
                ToStr(ctx.UnityCheckConcreteShearBreakOutRes, ConverterType.CheckValue), CheckValueUnitStr,
                explanationsResourceProvider.GetString("CrtEdgeFailure"));
            formulas.AddNewExplanation("\\frac{V_g}{\\phi V_{cp}} =",
                ToStr(ctx.UnityCheckPryOutfailureResistanceRes, ConverterType.CheckValue), CheckValueUnitStr,
                explanationsResourceProvider.GetString("CrtPryoutFailure"));

            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
        #endregion

        #region Stand-off anchors
        /// <summary>
        /// Each stand-off method forwards the result data and this instance to the generator chosen
        /// in the constructor and adds nothing of its own.
        /// </summary>
        public override string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandOffAnchorAxialTensileCapacityFormula(ctx, this);
        }

        public override string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandOffAnchorAxialCompressionCapacityFormula(ctx, this);
        }

        public override string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandOffAnchorShearCapacityFormula(ctx, this);
        }

        public override string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandOffAnchorBendingCapacityFormula(ctx, this);
        }

        /// <summary>
        /// The two linear interaction formulas are forwarded the same way, so their wording depends
        /// only on which generator type was chosen.
        /// </summary>
        public override string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandoffSteelLinearInteractionFormula(ctx, this);
        }

        public override string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx)
        {
            return StandOffAnchorFormulasGenerator.GetStandoffConcreteLinearInteractionFormula(ctx, this);
        }
        #endregion

        #region Full calculation
        /// <summary>
        /// A fixed note about ASD anchorage, with the code reference filled into the resource
        /// string.
        /// </summary>
        public override string GetCalculationInfo()
        {
            // The first note text is a format string, filled with the ASD anchorage code reference
            // as its only argument.
            string asdMessageText = string.Format(explanationsResourceProvider.GetString("ASD_AnchorageNote1"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.AsdAnchorage));

            FormulasBlock formulas = new();
            // The header and the two note parts go through GetFormulasInfoMessage. The "<br/>"
            // puts the formatted first part and the second part on separate lines.
            formulas.NewPlainHtml(GetFormulasInfoMessage(
                explanationsResourceProvider.GetString("ASD_AnchorageNoteHeader"),
                asdMessageText + "<br/>" + explanationsResourceProvider.GetString("ASD_AnchorageNote2")),
                false, EquationPart.Whole, "div");
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Gets text containing formulas for check of the anchor in the base plate
        /// </summary>
        /// <param name="results">Result data for the checked anchor bolt</param>
        public override string GetFormulas(IBaseCheckResData results)
        {
            // Any other result type is rejected, because every builder reads fields of
            // BoltCheckResData.
            if (results is not BoltCheckResData ctx)
            {
                // Thrown before any field is touched, so a rejected call leaves the coefficient
                // strings from the previous call in place.
                throw new ArgumentException("Expected BoltCheckResData", nameof(results));
            }

            // The coefficient strings are fields that later formula builders read, so they must be
            // set here, before any formula text is generated. Every call resets them from the
            // current anchor type and unit set, so results for one anchor never carry over to the
            // next.
            SetUnitDependantStrings(ctx.AnchorType);

            // TexGenerator collects the sections and every description and note added below, and
            // its HTML content is the method's result.
            TexGenerator formulas = new();
            // The helper receives the result data, the empty builder and this generator. Any of
            // this class's formula methods that run during it read the coefficient fields set just
            // above.
            PrideZa.Connections.PresentationLogic.AnchorageCalculationHelpers.FormulaHelper.GenerateAndAppendFormulas(ctx, formulas, this);

            // The ASD design note is added only for grouted plates under an ASD steel edition.
            if (codeEditionData.SteelEdition.IsASD() && ctx.BasePlateContactType == BasePlateContactType.Grout)
            {
                // The resource text is formatted with the same ASD anchorage reference that
                // GetCalculationInfo uses.
                string aiscAsdAnchorageInfo = string.Format(explanationsResourceProvider.GetString("AiscAsdAnchorageInfo"), CodeReferenceProvider.GetConcrete(ReferenceConcrete.AsdAnchorage));
                formulas.AddCalculationDescription(GetFormulasInfoMessage(explanationsResourceProvider.GetString("AiscAsdDesignNote"), aiscAsdAnchorageInfo));
            }

            // Called for every anchor with no condition in this method, after the optional ASD
            // note.
            formulas.AddCalculationDescription(CommonFormulas.GetSupplementaryReinforcementInfo(ctx, this, CodeReferenceProvider, explanationsResourceProvider));

            // Detailing messages need both a failed detailing status and detailing data, so a null
            // DetailingChecksAnchor skips them even when the status is not OK.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksAnchor != null)
            {
                // The detailing code reference is initialised again on each call and passed with
                // the result data to the message factory.
                formulas.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
            }

            // Both lists are inserted before the formulas. The failing-info call runs last, so
            // where the insert places items at the top, those notes appear above the not-checked
            // messages.
            FormulasGenerator.InsertFailingInfoBeforeFormulas(GetNotCheckedMessages(ctx), formulas);

            // Which check is not verified, and why.
            FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), formulas);
            return formulas.GetHtmlContent();
        }

        /// <summary>
        /// Collects notes through shared helpers, each of which decides for itself whether to add a
        /// message. The different-types check is given null for its third argument.
        /// </summary>
        private List<string> GetFailingInfo(BoltCheckResData ctx)
        {
            List<string> notes = new();
            // This note pairs with the empty breakout section returned when
            // ctx.ConcreteConeCheckInTensionFailed is set, so the reader sees why that section is
            // missing.
            CommonFormulas.AddMessageThatConeCheckInTensionFailed(notes, ctx, explanationsResourceProvider);
            // The shear edge note plays the same role for the empty shear breakout section.
            CommonFormulas.AddMessageThatEdgeCheckInShearFailed(notes, ctx, explanationsResourceProvider);
            CommonFormulas.AddMessageThatAnchorInteractsWithAnchorsOfAnotherBasePlate(notes, ctx, explanationsResourceProvider);
            CommonFormulas.AddMessageThatAnchorsAreOfDifferentTypes(notes, ctx, null, explanationsResourceProvider);
            return notes;
        }

        /// <summary>
        /// Notes on checks not performed are produced only when the anchor carries tension. A zero
        /// tension force yields an empty list.
        /// </summary>
        private List<string> GetNotCheckedMessages(BoltCheckResData ctx)
        {
            // Starts empty and stays empty when the tension force is zero.
            List<string> notes = new();

            // The sign of the tension force is not tested, so any non-zero value reaches the
            // anchor type checks.
            if (!ctx.BoltTensionForce.IsZero())
            {
                // An anchor has one type, so at most one of the three type tests below adds a
                // note.
                if (ctx.AnchorType == AnchorType.Straight)
                {
                    notes.Add(GetMessageAnchorTypeStraight());
                }

                // Both hook types share the installation splitting note, assembled from resource
                // parts joined by spaces and closed with a period.
                if (ctx.AnchorType == AnchorType.Hooked90 ||
                    ctx.AnchorType == AnchorType.Hooked180)
                {
                    notes.Add(explanationsResourceProvider.GetString("ConcreteSplittingFailureDuringInstallation") + " " +
                        explanationsResourceProvider.GetString("ShouldBeEvaluatedBy") + " " +
                        CodeReferenceProvider.GetCommon(ReferenceCommon.InstallationRequirements) + " " +
                        explanationsResourceProvider.GetString("Requirements") + ".");
                }

                // Headed studs get the splitting note plus side-face blowout, with the lower-cased
                // blowout label placed after "And" in the middle of the sentence.
                if (ctx.AnchorType == AnchorType.HeadedStud)
                {
                    notes.Add(explanationsResourceProvider.GetString("ConcreteSplittingFailureDuringInstallation") + " " +
                        explanationsResourceProvider.GetString("And") + " " +
                        explanationsResourceProvider.GetString("CrtSidefaceBlowout").ToLower() + " " +//Side face blowout failure
                        explanationsResourceProvider.GetString("ShouldBeEvaluatedBy") + " " +
                        CodeReferenceProvider.GetCommon(ReferenceCommon.InstallationRequirements) + " " +
                        explanationsResourceProvider.GetString("Requirements") + ".");
                }
            }

            return notes;
        }

        /// <summary>
        /// Lists the tension checks left to product data for straight anchors, then notes that
        /// blowout is provided only for the specified anchors.
        /// </summary>
        private string GetMessageAnchorTypeStraight()
        {
            // Built with a StringBuilder in four appends: the intro, the parenthesised basis, the
            // list and the closing sentence.
            StringBuilder message = new();
            message.Append(explanationsResourceProvider.GetString("FollowingAnchorChecksInTensionAreNotProvided") + " " +
                explanationsResourceProvider.GetString("RelevantTechnicalProductSpecification"));
            // The parenthesised fragment ends with "):", which leads into the list that follows.
            message.Append(" (" + explanationsResourceProvider.GetString("BasedOn5PercentFractileOfTests") + " " +
                explanationsResourceProvider.GetString("PerformedAndEvaluatedAccordingTo") + " " +
                CodeReferenceProvider.GetCommon(ReferenceCommon.ProductQualification) + "):");

            // Each list item ends with a code reference after " - ", so the reader can find the
            // relevant clause.
            string pullOutPart = explanationsResourceProvider.GetString("PullOutFailureOfFastener") + " (" +
                explanationsResourceProvider.GetString("ForPostInstalledMechanicalAnchors") + ") - " +
                CodeReferenceProvider.GetConcrete(ReferenceConcrete.PulloutPostInstalled);
            string apliedAdhesivePart = explanationsResourceProvider.GetString("BondStrengthOfAdhesiveAnchor") + " (" +
                explanationsResourceProvider.GetString("ForPostInstalledBondedAnchors") + ") - " +
                CodeReferenceProvider.GetConcrete(ReferenceConcrete.BondStrength);
            // The splitting item uses the common installation reference rather than a concrete
            // reference, and has no period because the list item ends there.
            string concreteSplittingPart = explanationsResourceProvider.GetString("ConcreteSplittingFailureDuringInstallation") + " " +
                explanationsResourceProvider.GetString("ShouldBeEvaluatedBy") + " " +
                CodeReferenceProvider.GetCommon(ReferenceCommon.InstallationRequirements) + " " +
                explanationsResourceProvider.GetString("Requirements");

            // All three items form one unordered list appended directly after the intro.
            message.Append(FormulasBlock.UlWrapper(
                 FormulasBlock.LiWrapper(pullOutPart) +
                 FormulasBlock.LiWrapper(apliedAdhesivePart) +
                 FormulasBlock.LiWrapper(concreteSplittingPart)));

            // The closing sentence follows the list with only a period added.
            message.Append(explanationsResourceProvider.GetString("ConcreteBlowOutFailureIsProvidedOnlyForSpecifiedAnchors") + ".");

            // Returned as one string, which GetNotCheckedMessages adds as a single note.
            return message.ToString();
        }
        #endregion
    }
}
