/*
 * Builds the HTML formula blocks that a report shows for ASD stand-off anchor checks: tension,
 * compression, shear and bending capacity, plus a concrete and a steel interaction check. Each
 * public method takes a BoltCheckResData holding values that were already computed, and an
 * IFormulaStringUtil that formats numbers with units and resolves code-reference keys. Each method
 * creates its own FormulasBlock and fills it in the same order: header, main equation, "where"
 * line, explanations, then a blank line. It returns the rendered string. No state is kept between
 * calls, so the methods can be called in any order.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using PrideZa.ReportTools.Extensions;
using FormulasBlock = PrideZa.ReportTools.FormulasBlock;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
    /// <summary>
    /// Only formats results for display; apart from Math.Abs and choosing between branches, no
    /// method recomputes a value, so every number printed comes straight from the ctx field it
    /// names.
    /// </summary>
    public class StandOffAnchorFormulasASD : IStandOffAnchorFormulasGeneratorAISC
    {
        public StandOffAnchorFormulasASD()
        {
        }

        public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The relation compares capacity with the load, so a unity check of 1 or less prints
            // ">=" (for example 0.8 gives capacity >= F_t) and anything above 1, such as 1.2,
            // prints "<".
            var unityCheck = ctx.UnityCheckTensionRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Resources.Explanations.StandoffTensileRes,
                S.GetCodeReferenceString("StandOffTension"));
            // Doubled braces inside the interpolated strings turn into single literal LaTeX
            // braces; the arguments are left text, value, unit, relation, right label, right value
            // and right unit.
            formulasBlock.NewEquation($"\\frac{{P_n}}{{\\Omega_t}} = \\frac{{A_s \\cdot F_y}}{{\\Omega_t}} =",
                $"{S.ToStr(ctx.BoltTensionResistance, ConverterType.Force)}", $"{S.ForceUnitStr}", unityCheck, $"F_t =",
                $"{S.ToStr(ctx.BoltTensionForce, ConverterType.Force)}", $"{S.ForceUnitStr}");
            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation($"\\Omega_t =", S.ToStr(ctx.Omega, ConverterType.Unitless), null, Resources.Explanations.Omega, false,
                true);
            formulasBlock.AddNewExplanation($"A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), $"{S.AreaUnitStr}",
                Resources.Explanations.As);
            formulasBlock.AddNewExplanation($"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), $"{S.StressUnitStr}",
                Resources.Explanations.Fy);

            // Called only after every AddNewExplanation for this block has been made, and before
            // the blank line and the final GetFormulasBlock, the same order every method here
            // follows.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Uses the compression unity check rather than the tension one; the relation is chosen
            // the same way, with 1 or less printing ">=".
            var unityCheck = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Resources.Explanations.StandoffCompressiveRes,
                S.GetCodeReferenceString("StandOffCompression"));
            // The load is read from BoltTensionForce through Math.Abs, so a negative value such as
            // -12 is printed as 12 next to the F_t label.
            formulasBlock.NewEquation($"\\frac{{P_n}}{{\\Omega_c}} = \\frac{{F_{{cr}} \\cdot A_s}}{{\\Omega_c}} =",
                $"{S.ToStr(ctx.CompressionResistance, ConverterType.Force)}", $"{S.ForceUnitStr}", unityCheck, $"F_t =",
                $"{S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force)}", $"{S.ForceUnitStr}");
            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation($"\\Omega_c =", S.ToStr(ctx.Omega, ConverterType.Unitless), null, Resources.Explanations.Omega, false,
                true);


            // The flag only picks which of the two Fcr expressions is printed; ctx.Fcr is shown in
            // both cases, so the flag must match the expression used when Fcr was computed.
            if (ctx.FcrStandOffFstEq)
            {
                formulasBlock.AddNewExplanation($"F_{{cr}} = {S.ToStr(0.658, true)} ^{{\\frac{{F_y}}{{F_e}}}} \\cdot F_y =",
                    S.ToStr(ctx.Fcr, ConverterType.Stress), $"{S.StressUnitStr}", Resources.Explanations.Fcr);
            }
            else
                formulasBlock.AddNewExplanation($"F_{{cr}} = {S.ToStr(0.877, true)} \\cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.Stress), $"{S.StressUnitStr}",
                    Resources.Explanations.Fcr);

          // The printed Fe formula uses 2·l as the effective length, which the Lc line that
          // follows restates with its value.
          formulasBlock.AddNewExplanation($"F_e = \\frac{{\\pi^2 \\cdot E}}{{\\left(\\frac{{2 \\cdot l}}{{r}}\\right)^2}} =",
                S.ToStr(ctx.Fe, ConverterType.Stress), $"{S.StressUnitStr}", Resources.Explanations.Fe);
            formulasBlock.AddNewExplanation($"L_c = 2 \\cdot l = ", $"{S.ToStr(ctx.LcStandOff, ConverterType.Length)}",
                $"{S.LengthUnitStr}", Resources.Explanations.Lc);
            // The unbraced length l is taken from ctx.le.
            formulasBlock.AddNewExplanation($"l =", S.ToStr(ctx.le, ConverterType.Length), $"{S.LengthUnitStr}", Resources.Explanations.Lgap);
            formulasBlock.AddNewExplanation($"r = \\sqrt{{\\frac{{I}}{{A_s}}}} =", S.ToStr(ctx.r, ConverterType.Length),
                $"{S.LengthUnitStr}", Resources.Explanations.rGyration);
            formulasBlock.AddNewExplanation($"I = \\frac{{\\pi \\cdot {{d_s}}^4}}{{64}} =", S.ToStr(ctx.Is, ConverterType.Length4),
                $"{S.Length4UnitStr}", Resources.Explanations.I);
            formulasBlock.AddNewExplanation($"A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), $"{S.AreaUnitStr}",
                Resources.Explanations.As);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Shear capacity shown as 0.6·Av·Fy over Omega, compared with the bolt shear force.
        /// </summary>
        public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            var unityCheck = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Resources.Explanations.StandoffShearRes,
                S.GetCodeReferenceString("StandOffShear"));
            formulasBlock.NewEquation(
                $"\\frac{{V_n}}{{\\Omega_v}} = \\frac{{{S.ToStr(0.6, true)} \\cdot A_v \\cdot F_y}}{{\\Omega_v}} =",
                $"{S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force)}", $"{S.ForceUnitStr}", unityCheck, $"V =",
                $"{S.ToStr(ctx.BoltShearForce, ConverterType.Force)}", $"{S.ForceUnitStr}");
            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation($"\\Omega_v =", S.ToStr(ctx.Omega, ConverterType.Unitless), null, Resources.Explanations.Omega, false,
                true);
            // av0 and av1 are built as separate fragments rather than added to the block, so they
            // can be nested inside the Av explanation below.
            var av0 = FormulasBlock.GetNewFormula($"A_v ={S.ToStr(0.844, false)}\\cdot A_s",
                Resources.Explanations.Where.ToLower());
            var av1 = FormulasBlock.GetNewExplanation($"A_s =", $"{S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area)}",
                $"{S.AreaUnitStr}", Resources.Explanations.As, null, " ", true);

            // Produces the Av description followed by a list holding the Av formula and, one level
            // deeper, the As explanation.
            var avegtext = Resources.Explanations.Av + "" + FormulasBlock.UlWrapper($"{av0}" +
                                                  FormulasBlock.LiWrapper($"{FormulasBlock.UlWrapper($"{av1}")}"));
            // The Av value comes from ctx.Av; the 0.844 factor appears only in the text.
            formulasBlock.AddNewExplanation($"A_v =", S.ToStr(ctx.Av, ConverterType.Area), $"{S.AreaUnitStr}",
                $"{avegtext}", true, true);
            formulasBlock.AddNewExplanation($"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), $"{S.StressUnitStr}",
                Resources.Explanations.Fy);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Bending capacity: a general limit line first, then the equation that applies with
        /// values.
        /// </summary>
        public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            var unityCheck = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            var formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(Resources.Explanations.StandoffBendingRes,
                S.GetCodeReferenceString("StandOffBending"));
            // This line states the Z·Fy cap of 1.6·Sx·Fy without numbers, which is why the value
            // and unit arguments are null.
            formulasBlock.NewEquation($"\\frac{{M_n}}{{\\Omega_b}} = \\frac{{Z \\cdot F_y}}{{\\Omega_b}}", null, null,
                FormulasBlock.GetHTMLRel("<="),
                $"\\frac{{{S.ToStr(1.6, true)} \\cdot S_x \\cdot F_y}}{{\\Omega_b}}", null, null);
            // The same ctx.MomentResistance is printed in both branches; the flag only chooses
            // whether it is labelled as the plastic Z·Fy value or as the 1.6·Sx·Fy cap.
            if (!ctx.BendingResistanceLimitReached)
                formulasBlock.NewEquation($"\\frac{{M_n}}{{\\Omega_b}} = \\frac{{Z \\cdot F_y}}{{\\Omega_b}} = ",
                    $"{S.ToStr(ctx.MomentResistance, ConverterType.Moment)}",
                    $"{S.MomentUnitStr}", unityCheck, $"M_f =", $"{S.ToStr(ctx.BoltMomentForce, ConverterType.Moment)}", $"{S.MomentUnitStr}");
            else
                formulasBlock.NewEquation(
                    $"\\frac{{M_n}}{{\\Omega_b}} = \\frac{{{S.ToStr(1.6, true)} \\cdot S_x \\cdot F_y}}{{\\Omega_b}} = ",
                    $"{S.ToStr(ctx.MomentResistance, ConverterType.Moment)}",
                    $"{S.MomentUnitStr}", unityCheck, $"M_f =", $"{S.ToStr(ctx.BoltMomentForce, ConverterType.Moment)}", $"{S.MomentUnitStr}");

            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation($"\\Omega_b =", S.ToStr(ctx.Omega, ConverterType.Unitless), null, Resources.Explanations.Omega, false,
                true);
            // The Z formula and the ds explanation are nested under the Z description, the same
            // way Av is built in the shear check.
            var formula = FormulasBlock.GetNewFormula("Z = \\frac{d_s^3}{6}",
                Resources.Explanations.Where.ToLower());
            var dsexp = FormulasBlock.GetNewExplanation($"d_s =", $"{S.ToStr(ctx.AnchorDiamRedByThread, ConverterType.Length)}",
                $"{S.LengthUnitStr}", Resources.Explanations.ds, null, " ", true);
            var btext = Resources.Explanations.Z + "" + FormulasBlock.UlWrapper($"{formula}" +
                                                FormulasBlock.LiWrapper(
                                                    $"{FormulasBlock.UlWrapper($"{dsexp}")}"));
            formulasBlock.AddNewExplanation($"Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.Length3), $"{S.Length3UnitStr}",
                $"{btext}",
                true, true);
            formulasBlock.AddNewExplanation($"S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.Length3), $"{S.Length3UnitStr}",
                Resources.Explanations.Sx);
            formulasBlock.AddNewExplanation($"F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), $"{S.StressUnitStr}",
                Resources.Explanations.Fy);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Concrete interaction check; V and F_t are the only explanations, and the breakout and
        /// pullout capacities appear only in the printed formula.
        /// </summary>
        public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Here the interaction ratio itself is on the left side, so the relation is the
            // reverse of the capacity checks: 1 or less prints "<=" and more than 1 prints ">".
            var unityCheck = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(Resources.Explanations.StandoffInteractionConcrete,
                S.GetCodeReferenceString("Anchor_InteractionConcrete"));
            // Named arguments skip the unit and right-label slots; the ratio is
            // ctx.InteractionTensionShearConcrete.
            formulasBlock.NewEquation("(\\frac{V}{min(\\phi V_{cbg}, \\phi V_{cp}})^{5/3} + (\\frac{Ft}{min(\\phi N_{cbg}, \\phi N_p, \\phi N_{sb}})^{5/3} =",
                $"{S.ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Unitless)}",
                unityCheck: unityCheck,
                rightSide2: $"{S.ToStr(1.0, true)}");

            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            formulasBlock.AddNewExplanation("V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), $"{S.ForceUnitStr}",
                Resources.Explanations.VfStandoff);
            // The tension force is shown as a magnitude here, in the same way as in the
            // compression check.
            formulasBlock.AddNewExplanation("F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force),
                $"{S.ForceUnitStr}", Resources.Explanations.NfStandoff);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();


            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Steel interaction: the axial ratio plus the moment ratio compared with 1.
        /// </summary>
        public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            var unityCheck = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            var formulasBlock = new FormulasBlock();

            formulasBlock.NewHeader(Resources.Explanations.StandoffInteractionSteel,
                S.GetCodeReferenceString("Anchor_InteractionSteel"));
            // The limit 1 is printed with Convert.ToString, not through S.ToStr like the 1.0 in
            // the concrete check.
            formulasBlock.NewEquation("\\frac{N}{P_n} + \\frac{M}{M_n} =",
                $"{S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.Unitless)}",
                unityCheck: unityCheck,
                rightSide2: System.Convert.ToString(1));

            formulasBlock.NewPlainHtml(Resources.Explanations.Where);
            // N is printed with its sign, unlike the concrete check, so a compressive load shows
            // as negative.
            formulasBlock.AddNewExplanation("N =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), $"{S.ForceUnitStr}",
                Resources.Explanations.NfStandoff);
            // A negative BoltTensionForce takes the compression resistance as P_n; zero or
            // positive takes the tension resistance. For example, -5 uses CompressionResistance
            // and 0 uses BoltTensionResistance.
            if (ctx.BoltTensionForce < 0)
                formulasBlock.AddNewExplanation("P_n =", $"{S.ToStr(ctx.CompressionResistance, ConverterType.Force)}",
                    $"{S.ForceUnitStr}", Resources.Explanations.Cr);
            else
                formulasBlock.AddNewExplanation("P_n =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                    $"{S.ForceUnitStr}", Resources.Explanations.Tr);

            // The moment and its resistance are the same fields that the bending check prints.
            formulasBlock.AddNewExplanation("M =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), $"{S.MomentUnitStr}",
                Resources.Explanations.Mf);
            formulasBlock.AddNewExplanation("M_n =", $"{S.ToStr(ctx.MomentResistance, ConverterType.Moment)}",
                $"{S.MomentUnitStr}", Resources.Explanations.Mr);

            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();


            return formulasBlock.GetFormulasBlock();
        }
    }
}
