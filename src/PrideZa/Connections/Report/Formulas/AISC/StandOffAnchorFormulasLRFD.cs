/*
 * Renders the LRFD stand-off anchor checks as report HTML, with one FormulasBlock per check. Every
 * method follows the same order: pick the relation symbol from the check result, add a header with
 * a localized title and an optional code reference, and add the main equation comparing capacity
 * with demand. It then adds a localized "Where" label, the explanation entries and
 * GetExplanations, followed by a blank line and GetFormulasBlock to produce the string. All
 * numbers come from the BoltCheckResData as already computed; apart from one Math.Abs, the methods
 * only format them through S. Each method creates its own FormulasBlock and only reads ctx, so the
 * blocks can be built in any order.
 */
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
	/// <summary>
	/// The only state is the injected resource provider, so one instance can render blocks for any
	/// number of check results.
	/// </summary>
	public class StandOffAnchorFormulasLRFD : IStandOffAnchorFormulasGeneratorAISC
	{
		public StandOffAnchorFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider)
		{
			resourceProvider = explanationsResourceProvider;
		}
		/// <summary>
		/// Supplies every localized header, "Where" label and explanation description used below,
		/// looked up by string key.
		/// </summary>
		private IExplanationsResourceProvider resourceProvider;

        public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The two forces are compared directly rather than through a unity check, so equality
            // counts as a pass: a resistance of 50 with a force of 50 gives ">=", while a force of
            // 50.1 gives "<".
            string rel = ((ctx.BoltTensionResistance >= ctx.BoltTensionForce) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffTensileRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.EN_1995_B_3185));

            // Verbatim strings keep single backslashes for the LaTeX commands; the escaped "\\"
            // strings in other methods produce the same text.
            formulasBlock.NewEquation(
                @"\phi_t P_n = \phi_t \cdot A_s \cdot F_y =",
                S.ToStr(ctx.BoltTensionResistance, ConverterType.Force),
                S.ForceUnitStr, 
                rel, 
                "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), 
                S.ForceUnitStr);
            // Every method adds its explanation entries after this label and calls GetExplanations
            // once, after the last entry; keep new entries inside that span.
            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            // Phi is the single PhiLRFD value, reused for tension, compression, shear and bending.
            // Tension, compression and bending describe it with the "phiB" text, and shear uses
            // "phi".
            formulasBlock.AddNewExplanation(@"\phi_t =", S.ToStr(ctx.PhiLRFD, ConverterType.Coefficient), null, resourceProvider.GetString("phiB"), false, true);
            // A_s is AnchorAreaRedByThread, the same area shown in the compression block and used
            // as the base of A_v in the shear block.
            formulasBlock.AddNewExplanation("A_s =",  S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, resourceProvider.GetString("As"), false, true);
            formulasBlock.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fy"), false, true);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();
            
            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Unlike tension, the symbol comes from the unity check: 0.95 gives ">=" and 1.02
            // gives "<"; a ratio of exactly 1 still shows ">=".
            string rel = ((ctx.UnityCheckCompression <= 1d) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffCompressiveRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.EN_1995_B_3184));
            // The demand is printed as the absolute value of BoltTensionForce, so a force stored
            // as -30 appears as F_t = 30; the capacity shown is CompressionResistance.
            formulasBlock.NewEquation("\\phi_c P_n = \\phi_c \\cdot F_{cr} \\cdot A_s = ",  S.ToStr(ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr, rel, "F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), S.ForceUnitStr);
            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            formulasBlock.AddNewExplanation("\\phi_c =", S.ToStr(ctx.PhiLRFD, ConverterType.Coefficient), null, resourceProvider.GetString("phiB"), false, true);

            // FcrStandOffFstEq only chooses which expression text is printed before ctx.Fcr; the
            // stress is taken as computed, so the flag and the value must come from the same
            // calculation.
            if (ctx.FcrStandOffFstEq)
            {
                formulasBlock.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.658, true) + @" ^{\frac{F_y}{F_e}} \cdot F_y =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fcr"), false, true);
            }
            else
            {
                formulasBlock.AddNewExplanation(@"F_{cr} = " + S.ToStr(0.877, true) + @" \cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fcr"), false, true);
            }

            // The F_e and L_c texts both use 2·l, but L_c prints LcStandOff and l prints le as
            // separate values. The report therefore reads consistently only if LcStandOff is twice
            // le, e.g. l = 50 with L_c = 100.
            formulasBlock.AddNewExplanation(@"F_e = \frac{\pi^2 \cdot E}{\left(\frac{2 \cdot l}{r}\right)^2} =", S.ToStr(ctx.Fe, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fe"), false, true);
            formulasBlock.AddNewExplanation(@"L_c = 2 \cdot l = ", S.ToStr(ctx.LcStandOff, ConverterType.Length), S.LengthUnitStr, resourceProvider.GetString("Lc"), false, true);
            formulasBlock.AddNewExplanation(@"l =", S.ToStr(ctx.le, ConverterType.Length), S.LengthUnitStr, resourceProvider.GetString("Lgap"), false, true);
            // r is formatted with the thickness converter and unit, the same as d_s in the bending
            // block, rather than as a length.
            formulasBlock.AddNewExplanation(@"r = \sqrt{\frac{I}{A_s}} =", S.ToStr(ctx.r, ConverterType.Thickness), S.ThicknessUnitStr, resourceProvider.GetString("rGyration"), false, true);
            // d_s appears only inside the text of I; it has no entry of its own in this block,
            // unlike the bending block.
            formulasBlock.AddNewExplanation(@"I = \frac{\pi \space \cdot \space {d_s}^4}{64} =", S.ToStr(ctx.Is, ConverterType.MomentOfInertia), S.Length4UnitStr, resourceProvider.GetString("I"), false, true);
            formulasBlock.AddNewExplanation("A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, resourceProvider.GetString("As"), false, true);
            formulasBlock.GetExplanations();

            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The check passes when UnityCheckShearRes is at most 1; the resistance shown is
            // BoltShearResistanceAnchor and the demand is BoltShearForce.
            string rel = ((ctx.UnityCheckShearRes <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffShearRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.EN_1995_B_3182));
            // The 0.6 factor belongs only to the formula text; the printed value is
            // BoltShearResistanceAnchor as computed.
            formulasBlock.NewEquation(
                "\\phi_v V_n = \\phi_v \\cdot" + S.ToStr(0.6, true) + "\\cdot A_v \\cdot F_y =",
                S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), S.ForceUnitStr,
                rel,
                "V =",
                S.ToStr(ctx.BoltShearForce, ConverterType.Force),
                S.ForceUnitStr);
            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            formulasBlock.AddNewExplanation("\\phi_v =", S.ToStr(ctx.PhiLRFD, ConverterType.Coefficient), null, resourceProvider.GetString("phi"), false, true);

            // A_v gets a nested description: a sub-formula A_v = 0.844·A_s, introduced by the
            // lowercased "Where" text, followed by the definition of A_s.
            string formula = FormulasBlock.GetNewFormula("A_v =" + S.ToStr(0.844, false) + "\\cdot A_s",
                resourceProvider.GetString("Where").ToLower());
            string explanation = FormulasBlock.GetNewExplanation("A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, resourceProvider.GetString("As"));

            // The nesting is UlWrapper(formula + LiWrapper(UlWrapper(explanation))), so A_s sits
            // as a sub-item beneath the A_v formula inside the A_v description.
            string avDescription = resourceProvider.GetString("Av") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanation)));
            // This entry and the Z entry in the bending block are the ones that pass true as the
            // fifth argument, each paired with a description carrying list markup. The printed A_v
            // is ctx.Av and is not recomputed from 0.844·A_s.
            formulasBlock.AddNewExplanation("A_v =", S.ToStr(ctx.Av, ConverterType.Area), S.AreaUnitStr, avDescription, true, true);

            formulasBlock.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fy"), false, true);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The check passes when UnityCheckBending is at most 1.
            string rel = ((ctx.UnityCheckBending <= 1d) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffBendingRes"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.EN_1995_B_3183));
            // A first equation with null for every value and unit states the cap phi_b·Z·F_y <=
            // phi_b·1.6·S_x·F_y before the valued equation.
            formulasBlock.NewEquation(
                "\\phi_b M_n = \\phi_b \\cdot Z \\cdot F_y",
                null,
                null,
                FormulasBlock.GetHTMLRel("<="),
                "\\phi_b \\cdot " + S.ToStr(1.6, true) + " \\cdot S_x \\cdot F_y",
                null,
                null);

            // BendingResistanceLimitReached picks which expression labels MomentResistance: false
            // shows the Z form and true shows the 1.6·S_x form. The moment and the symbol are the
            // same fields in both branches.
            if (ctx.BendingResistanceLimitReached == false)
            {
                // Z is used
                formulasBlock.NewEquation(
               "\\phi_b M_n = \\phi_b \\cdot Z \\cdot F_y = ",
               S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr,
               rel,
               "M_f =",
               S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
            }
            else
            {
                // S is used
                formulasBlock.NewEquation(
              "\\phi_b M_n = \\phi_b \\cdot " + S.ToStr(1.6, true) + " \\cdot S_x \\cdot F_y = ",
              S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr,
              rel,
              "M_f =",
              S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
            }


            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            formulasBlock.AddNewExplanation("\\phi_b =", S.ToStr(ctx.PhiLRFD, ConverterType.Coefficient), null, resourceProvider.GetString("phiB"), false, true);

            // Z gets its own sub-formula, d_s^3/6 with d_s taken from AnchorDiamRedByThread,
            // nested the same way as A_v in the shear block; for example, d_s = 12 gives Z =
            // 1728/6 = 288.
            string formula = FormulasBlock.GetNewFormula("Z = \\frac{d_s^3}{6}", resourceProvider.GetString("Where").ToLower());
            string explanation = FormulasBlock.GetNewExplanation("d_s =", S.ToStr(ctx.AnchorDiamRedByThread, ConverterType.Thickness), S.ThicknessUnitStr, resourceProvider.GetString("ds"));

            string zDescription = resourceProvider.GetString("Z") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(explanation)));
            formulasBlock.AddNewExplanation("Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.Volume), S.Length3UnitStr, zDescription, true, true);

            // S_x is listed without a sub-formula; both Z and S_x use the volume converter and the
            // cubed length unit.
            formulasBlock.AddNewExplanation("S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.Volume), S.Length3UnitStr, resourceProvider.GetString("Sx"), false, true);
            formulasBlock.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, resourceProvider.GetString("Fy"), false, true);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The symbol is "<=" when the interaction value is at most 1 and ">" otherwise,
            // because here the value stands on the left and 1 on the right.
            string rel = ((ctx.InteractionTensionShearSteel <= 1d) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
            FormulasBlock formulasBlock = new FormulasBlock();
            // This header has no code reference; null is passed in its place, as in the concrete
            // interaction header.
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffInteraction"), null);

            // Only a strictly positive BoltTensionForce counts as tension; zero or a negative
            // value selects the compression texts. The same test on the P_n line picks
            // CompressionResistance, so N = 0 shows the compression resistance.
            string forceDescription = ctx.BoltTensionForce > 0 ? resourceProvider.GetString("Nt") : resourceProvider.GetString("NfStandoff");
            string resistanceDescription = ctx.BoltTensionForce > 0 ? resourceProvider.GetString("Tr") : resourceProvider.GetString("compRes");

            formulasBlock.NewEquation(
                @"\frac{N}{P_n} + \frac{M}{M_n} =",
                S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.Coefficient), null,
                rel,
                null,
                S.ToStr(1.0, true),
                null);
            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            // N keeps its sign here, so a compressive force appears negative, unlike the absolute
            // value printed in the compression block.
            formulasBlock.AddNewExplanation("N =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr, forceDescription, false, true);
            formulasBlock.AddNewExplanation("P_n =", S.ToStr(ctx.BoltTensionForce > 0 ? ctx.BoltTensionResistance : ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr, resistanceDescription, false, true);
            formulasBlock.AddNewExplanation("M =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr, resourceProvider.GetString("Mf"), false, true);
            // M_n is MomentResistance, whichever of the Z or 1.6·S_x forms the bending block
            // labelled it with.
            formulasBlock.AddNewExplanation("M_n =", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, resourceProvider.GetString("Mr"), false, true);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The check passes when InteractionTensionShearConcrete is at most 1.
            string rel = ((ctx.InteractionTensionShearConcrete <= 1d) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(resourceProvider.GetString("StandoffInteractionConcreteAISC"), null);
            // The text shows a 5/3-power sum of shear and tension terms, while the printed total
            // is ctx.InteractionTensionShearConcrete as computed. The entries below list unity
            // checks rather than the individual resistances in the min() terms.
            formulasBlock.NewEquation(
                @"(\frac{V}{min(\phi V_{cbg}, \phi V_{cp}})^{5/3} + (\frac{F_t}{min(\phi N_{cbg}, \phi N_p, \phi N_{sb}})^{5/3} =",
                S.ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Coefficient), null,
                rel,
                null,
                S.ToStr(1d, true),
                null
            );
            formulasBlock.NewPlainHtml(resourceProvider.GetString("Where"), false, EquationPart.Equation, "span");
            // Three tension-side unity checks are listed, then two shear-side ones, in the order
            // of the min() terms in the equation; each uses the check-value converter and unit.
            formulasBlock.AddNewExplanation(@"\beta_{N,cbg} =", S.ToStr(ctx.UnityCheckConeTensionRes, ConverterType.CheckValue), S.CheckValueUnitStr, resourceProvider.GetString("CrtBreakoutTens"), false, true);
            formulasBlock.AddNewExplanation(@"\beta_{N,pn} =", S.ToStr(ctx.UnityCheckConcretePullOutRes, ConverterType.CheckValue), S.CheckValueUnitStr, resourceProvider.GetString("CrtPullout"), false, true);
            formulasBlock.AddNewExplanation(@"\beta_{N,sb} =", S.ToStr(ctx.UnityCheckConcreteEdgefailureRes, ConverterType.CheckValue), S.CheckValueUnitStr, resourceProvider.GetString("CrtSidefaceBlowout"), false, true);
            formulasBlock.AddNewExplanation(@"\beta_{V,cbg} =", S.ToStr(ctx.UnityCheckConcreteShearBreakOutRes, ConverterType.CheckValue), S.CheckValueUnitStr, resourceProvider.GetString("CrtBreakoutShear"), false, true);
            formulasBlock.AddNewExplanation(@"\beta_{V,cp} =", S.ToStr(ctx.UnityCheckPryOutfailureResistanceRes, ConverterType.CheckValue), S.CheckValueUnitStr, resourceProvider.GetString("CrtPryout"), false, true);
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }
    }
}
