/*
 * Builds the ASD report text for stand-off anchor checks: axial tension, axial compression, shear,
 * bending, and the steel interaction of axial force with bending. Each method reads precomputed
 * resistances, forces, section properties and unity checks from BoltCheckResData. It picks the
 * relation sign from the matching unity check and lays out a FormulasBlock as a header, main
 * equation, symbol explanations and a blank line, then returns its markup. S supplies number
 * formatting, unit labels and code references. All four Ω symbols are printed from the single
 * ctx.Omega value. The concrete interaction method produces nothing and throws.
 */
using System;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Static;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    /// <summary>
    /// Every strength in this class is shown as nominal strength divided by an Ω factor.
    /// </summary>
    public class StandOffAnchorFormulasASD : IStandOffAnchorFormulasGeneratorAISC
    {
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        /// <summary>
        /// Constructor of StandOffAnchorFormulasASD class
        /// </summary>
        /// <param name="explanationsResourceProvider">explanationsResourceProvider</param>
        public StandOffAnchorFormulasASD(IExplanationsResourceProvider explanationsResourceProvider) 
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <summary>
        /// Gets formula for StandOff Anchor resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetStandOffAnchorAxialTensileCapacityFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Passing means UnityCheckTension ≤ 1, shown as resistance ≥ F_t. For example, 0.95
            // gives ≥ and 1.3 gives <.
            string rel = ctx.UnityCheckTension <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("StandoffTensileRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_D32_XX_EquationD32_1_StandOffCapacity));
            // Tension strength is A_s·F_y/Ω_t, using the thread-reduced area
            // ctx.AnchorAreaRedByThread, the same area the compression and shear blocks show.
            formulas.NewEquation("\\frac{P_n}{\\Omega_t} = \\frac{A_s \\cdot F_y}{\\Omega_t} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
            formulas.AddNewExplanation("\\Omega_t =", S.ToStr(ctx.Omega, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Omega"), false, true);
            formulas.AddNewExplanation("A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.AreaFormat), S.AreaUnitStr, explanationsResourceProvider.GetString("As"), false, true);
            formulas.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);
            formulas.GetExplanations();

            formulas.NewBlankLine();
            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Gets formula for StandOff Anchor compressive resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetStandOffAnchorAxialCompressionCapacityFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string rel = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("StandoffCompressiveRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_E_Brief_XX_EBeginEquation));
            // Compression is held as a negative value of ctx.BoltTensionForce, so Math.Abs prints
            // its magnitude: a force of −12 kN is shown as 12 kN. The symbol printed is still F_t.
            formulas.NewEquation("\\frac{P_n}{\\Omega_c} = \\frac{F_{cr} \\cdot A_s}{\\Omega_c} =", S.ToStr(ctx.CompressionResistance, ConverterType.ForceFormat), S.ForceUnitStr, rel, "F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
            // Ω_c prints the same ctx.Omega as the tension, shear and bending checks.
            formulas.AddNewExplanation("\\Omega_c =", S.ToStr(ctx.Omega, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Omega"), false, true);

            // E-3-2-1
            if (ctx.FcrStandOffFstEq)
            {
                // In the inelastic form, the critical stress is 0.658 raised to the power F_y/F_e,
                // multiplied by F_y. For example, with F_y/F_e = 0.5 the factor is about 0.81.
                formulas.AddNewExplanation("F_{cr} = " + S.ToStr(0.658, true) + " ^{\\frac{F_y}{F_e}} \\cdot F_y =", S.ToStr(ctx.Fcr, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fcr"), false, true);
            }
            // E-3-3
            else
            {
                // When ctx.FcrStandOffFstEq is false, the elastic form 0.877·F_e is shown instead;
                // that flag chooses the branch, with no comparison of F_y and F_e here. For
                // example, F_e = 200 MPa gives F_cr ≈ 175.4 MPa.
                formulas.AddNewExplanation("F_{cr} = " + S.ToStr(0.877, true) + " \\cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fcr"), false, true);
            }

            // The Euler stress uses an effective length of 2·l, the same L_c shown on the next
            // row. For example, l = 50 mm gives L_c = 100 mm, and with r = 5 mm the slenderness is
            // 20.
            formulas.AddNewExplanation("F_e = \\frac{\\pi^2 \\cdot E}{\\left(\\frac{2 \\cdot l}{r}\\right)^2} =", S.ToStr(ctx.Fe, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fe"), false, true);
            formulas.AddNewExplanation("L_c = 2 \\cdot l = ", S.ToStr(ctx.LcStandOff, ConverterType.LengthFormat), S.LengthUnitStr, explanationsResourceProvider.GetString("Lc"), false, true);
            formulas.AddNewExplanation("l =", S.ToStr(ctx.le, ConverterType.LengthFormat), S.LengthUnitStr, explanationsResourceProvider.GetString("Lgap"), false, true);
            formulas.AddNewExplanation("r = \\sqrt{\\frac{I}{A_s}} =", S.ToStr(ctx.r, ConverterType.ThicknessFormat), S.ThicknessUnitStr, explanationsResourceProvider.GetString("rGyration"), false, true);        //Radius of gyration - E.2(b).3
            formulas.AddNewExplanation("I = \\frac{\\pi \\cdot {d_s}^4}{64} =", S.ToStr(ctx.Is, ConverterType.Length4Format), S.Length4UnitStr, explanationsResourceProvider.GetString("I"), false, true);   //Moment of inertia of threaded section
            formulas.AddNewExplanation("A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.AreaFormat), S.AreaUnitStr, explanationsResourceProvider.GetString("As"), false, true); 
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Gets formula for StandOff Anchor shear resistance 
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetStandOffAnchorShearCapacityFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Shear passes when ctx.UnityCheckShearRes ≤ 1, a different field from the
            // UnityCheckShear used by the slip-bolt generators.
            string rel = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("StandoffShearRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_G_Brief_XX_GEquation));
            // Nominal shear is 0.60·A_v·F_y. The printed value is ctx.BoltShearResistanceAnchor, a
            // separate field from the bolt shear resistance used by the slip check.
            formulas.NewEquation("\\frac{V_n}{\\Omega_v} = \\frac{" + S.ToStr(0.60, true) + " \\cdot A_v \\cdot F_y}{\\Omega_v} =", S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.ForceFormat), S.ForceUnitStr, rel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.ForceFormat), S.ForceUnitStr);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
            formulas.AddNewExplanation("\\Omega_v =", S.ToStr(ctx.Omega, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Omega"), false, true);

            // A_v is 0.844 of the thread-reduced area: A_s = 200 mm² gives A_v = 168.8 mm². The
            // 0.844 appears only in the formula text; the A_v row shows the stored ctx.Av.
            string ulEquation = FormulasBlock.GetNewFormula("A_v =" + S.ToStr(0.844, false) + "\\cdot A_s", explanationsResourceProvider.GetString("Where").ToLower());
            string ul1argument = FormulasBlock.GetNewExplanation("A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.AreaFormat), S.AreaUnitStr, explanationsResourceProvider.GetString("As"), null);
            // The A_v description nests its defining formula and the A_s row as list markup, in
            // the same pattern as the k_sc description in the slip-bolt generators.
            string Av1 = explanationsResourceProvider.GetString("Av") + FormulasBlock.UlWrapper(ulEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ul1argument)));
            
            formulas.AddNewExplanation("A_v =", S.ToStr(ctx.Av, ConverterType.AreaFormat), S.AreaUnitStr, Av1, true, true);
            formulas.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Gets formula for StandOff Anchor bending resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetStandOffAnchorBendingCapacityFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            string rel = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("StandoffBendingRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_F_Brief_XX_FEquation));
            // This first equation states the general rule with no numbers: the plastic moment
            // Z·F_y, capped at 1.6·S_x·F_y, both divided by Ω_b.
            formulas.NewEquation("\\frac{M_n}{\\Omega_b} = \\frac{Z \\cdot F_y}{\\Omega_b}", null, null, FormulasBlock.GetHTMLRel("<="), "\\frac{" + S.ToStr(1.6, true) + " \\cdot S_x \\cdot F_y}{\\Omega_b}");

            // ctx.BendingResistanceLimitReached chooses which expression the numeric line shows:
            // false shows Z·F_y and true shows the 1.6·S_x·F_y cap. Both print the same stored
            // ctx.MomentResistance, so the flag changes only the text.
            if (!ctx.BendingResistanceLimitReached)
            {
                formulas.NewEquation("\\frac{M_n}{\\Omega_b} = \\frac{Z \\cdot F_y}{\\Omega_b} = ", S.ToStr(ctx.MomentResistance, ConverterType.MomentFormat), S.MomentUnitStr, rel, "M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.MomentFormat), S.MomentUnitStr);
            }
            else
            {
                formulas.NewEquation("\\frac{M_n}{\\Omega_b} = \\frac{" + S.ToStr(1.6, true) + " \\cdot S_x \\cdot F_y}{\\Omega_b} = ", S.ToStr(ctx.MomentResistance, ConverterType.MomentFormat), S.MomentUnitStr, rel, "M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.MomentFormat), S.MomentUnitStr);
            }

            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
            formulas.AddNewExplanation("\\Omega_b =", S.ToStr(ctx.Omega, ConverterType.OmegaTS_PhiTS_Format), null, explanationsResourceProvider.GetString("Omega"), false, true);

            // Z = d_s³/6 is the plastic modulus of a solid round bar; d_s = 20 mm gives Z ≈ 1333.3
            // mm³.
            string ulEquation = FormulasBlock.GetNewFormula("Z = \\frac{d_s^3}{6}", explanationsResourceProvider.GetString("Where").ToLower());
            string ul1argument = FormulasBlock.GetNewExplanation("d_s =", S.ToStr(ctx.AnchorDiamRedByThread, ConverterType.ThicknessFormat), S.ThicknessUnitStr, explanationsResourceProvider.GetString("ds"), null);
            string Z1 = explanationsResourceProvider.GetString("Z") + FormulasBlock.UlWrapper(ulEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(ul1argument)));

            formulas.AddNewExplanation("Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.Length3Format), S.Length3UnitStr, Z1, true, true);
            // S_x is printed from the stored ElasticSectionModulus, with no formula row of its
            // own.
            formulas.AddNewExplanation("S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.Length3Format), S.Length3UnitStr, explanationsResourceProvider.GetString("Sx"), false, true);
            formulas.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.StressFormat), S.StressUnitStr, explanationsResourceProvider.GetString("Fy"), false, true);
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }

        /// <summary>
        /// Calling this on the ASD stand-off generator throws InvalidOperationException, so callers
        /// must not request the concrete interaction formula from this class.
        /// </summary>
        public string GetStandoffConcreteLinearInteractionFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Gets formula for StandOff Anchor steel interaction formula resistance
        /// </summary>
        /// <param name="ctx">Data context</param>
        /// <param name="S">IFormulaStringUtil</param>
        /// <returns>Text in a formula, the calculation part</returns>
        public string GetStandoffSteelLinearInteractionFormula(ConModeler.ConnectionPlugIn.BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Here the relation compares the interaction ratio with 1, so the signs flip relative
            // to the resistance checks. For example, a ratio of 0.7 prints ≤ 1 and 1.1 prints > 1.
            string rel = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock formulas = new();
            formulas.NewHeader(explanationsResourceProvider.GetString("StandoffInteractionSteel"), null);
            // The unitless ratio is the stored ctx.InteractionTensionShearSteel and the right side
            // is the literal 1. The null arguments leave both sides without units and the right
            // side without a symbol.
            formulas.NewEquation("\\frac{N}{P_n} + \\frac{M}{M_n} =", S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.OmegaTS_PhiTS_Format), null, rel, null, Convert.ToString(1), null);
            formulas.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
            formulas.AddNewExplanation("N =", S.ToStr(ctx.BoltTensionForce, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("NfStandoff"), false, true);

            // A negative axial force means compression, so P_n becomes the compression resistance;
            // zero or positive force uses the tension resistance. Unlike the compression check, N
            // is printed with its sign, for example −12 kN.
            if (ctx.BoltTensionForce < 0)
            {
                formulas.AddNewExplanation("P_n =", S.ToStr(ctx.CompressionResistance, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("Cr"), false, true);
            }
            else
            {
                formulas.AddNewExplanation("P_n =", S.ToStr(ctx.BoltTensionResistance, ConverterType.ForceFormat), S.ForceUnitStr, explanationsResourceProvider.GetString("Tr"), false, true);
            }
            // The bending pair uses the same stored moment and resistance as the bending check.
            formulas.AddNewExplanation("M =", S.ToStr(ctx.BoltMomentForce, ConverterType.MomentFormat), S.MomentUnitStr, explanationsResourceProvider.GetString("Mf"), false, true);
            formulas.AddNewExplanation("M_n =", S.ToStr(ctx.MomentResistance, ConverterType.MomentFormat), S.MomentUnitStr, explanationsResourceProvider.GetString("Mr"), false, true);
            formulas.GetExplanations();
            formulas.NewBlankLine();

            return formulas.GetFormulasBlock();
        }
    }
}
