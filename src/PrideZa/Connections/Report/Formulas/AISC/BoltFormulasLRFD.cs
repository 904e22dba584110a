/*
 * Builds the formula text that a report shows for the LRFD bolt checks: tension, shear, bearing
 * and the combined tension–shear interaction. Each public method reads precomputed results from a
 * BoltCheckResData and computes nothing except the projected bearing area. It writes those results
 * into a new FormulasBlock in a fixed order: a header with a code reference, equation rows, a
 * "Where" line, explanation rows, then GetExplanations, a blank line and GetFormulasBlock, whose
 * string it returns. Fire design adds k_{b,θ} to the displayed formulas and an extra explanation
 * row, whose label comes from the second resource provider. Labels come from resource providers,
 * and numbers and unit strings come through the IFormulaStringUtil argument.
 */
using CI;
using CI.Units;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.WsBase.Properties;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class BoltFormulasLRFD : IBoltFormulasGeneratorAISC
    {
        /// <summary>
        /// Supplies the header titles, the "Where" label and every explanation text except the
        /// fire-design k_{b,θ} label.
        /// </summary>
        private IExplanationsResourceProvider _explanationsResourceProvider;
        /// <summary>
        /// Read only for the "kbTheta" explanation label, which each check adds only when
        /// ctx.FireDesign is true.
        /// </summary>
        private ICheckResultDetailsResourceProvider _checkResultDetailsResourceProvider;

        public BoltFormulasLRFD(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
        {
            _explanationsResourceProvider = explanationsResourceProvider;
            _checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
        }

        /// <summary>
        /// Gets a formula for bolt tensile verification
        /// </summary>
        /// <param name="ctx">Data obtained from CBFEM</param>
        /// <param name="S">A string provider</param>
        public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The relation sign compares resistance with load. A unity check of 0.8, or exactly
            // 1.0, gives ">=", while 1.2 gives "<", so the boundary value 1.0 counts as passing.
            string rel = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();
            
            formulasBlock.NewHeader(_explanationsResourceProvider.GetString("TensionCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_ASD_Tension));

            // Fire design shows k_{b,θ} as an extra factor, but the number printed beside the
            // formula is ctx.BoltTensionResistance in both branches, so only the formula text
            // changes.
            if (ctx.FireDesign)
            {
                formulasBlock.NewEquation(
                    "\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b \\cdot k_{b,\\theta}=",
                    S.ToStr(ctx.BoltTensionResistance),
                    S.ForceUnitStr,
                    rel,
                    "F_t =",
                    S.ToStr(ctx.BoltTensionForce),
                    S.ForceUnitStr);
            }
            else
            {
                formulasBlock.NewEquation(
                    "\\phi R_n = \\phi \\cdot F_{nt} \\cdot A_b =",
                    S.ToStr(ctx.BoltTensionResistance),
                    S.ForceUnitStr,
                    rel,
                    "F_t =",
                    S.ToStr(ctx.BoltTensionForce),
                    S.ForceUnitStr);
            }

            // The rows below explain each symbol of the equation; φ is the shared tension/shear
            // factor ctx.PhiBoltTensionShear.
            formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
            formulasBlock.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_Strength_nt_nv)));
            formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea), S.AreaUnitStr, _explanationsResourceProvider.GetString("AbGross"));
            formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear), null, _explanationsResourceProvider.GetString("PhiTS"));

            // The k_{b,θ} row appears only when the formula above contains that factor.
            if(ctx.FireDesign)
                formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));

            // Called after every AddNewExplanation row and before GetFormulasBlock; every method
            // here keeps this same order.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Gets a formulas for bolt shear verification
        /// </summary>
        /// <param name="ctx">Data obtained from CBFEM</param>
        /// <param name="S">A string provider</param>
        public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // Same pass rule as tension, driven by ctx.UnityCheckShear, so a value of 1.05 prints
            // "<".
            string rel = ctx.UnityCheckShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(_explanationsResourceProvider.GetString("ShearCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_ASD_Shear));

            // A reduction factor below 1.0, e.g. 0.9, adds r to the formula and a nested
            // explanation tying r to the filler-plate thickness. A factor of 1.0 or more takes the
            // plain branch, which shows no r at all.
            if (ctx.ShearReductionFactor < 1.0)
            {
                if (ctx.FireDesign)
                {
                    formulasBlock.NewEquation(
                        "\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r \\cdot k_{b,\\theta}=",
                        S.ToStr(ctx.BoltShearResistance),
                        S.ForceUnitStr,
                        rel,
                        "V =",
                        S.ToStr(ctx.BoltShearForce),
                        S.ForceUnitStr);
                }
                else
                {
                    formulasBlock.NewEquation(
                        "\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot r =",
                        S.ToStr(ctx.BoltShearResistance),
                        S.ForceUnitStr,
                        rel,
                        "V =",
                        S.ToStr(ctx.BoltShearForce),
                        S.ForceUnitStr);
                }

                formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
                formulasBlock.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_Strength_nt_nv)));
                formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea), S.AreaUnitStr, _explanationsResourceProvider.GetString("AbGross"));
                formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear), null, _explanationsResourceProvider.GetString("PhiTS"));

                if (ctx.FireDesign)
                    formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));

                // Fallback text kept when the unit system is neither CzechMetric nor UK; those two
                // systems each print r with their own constants for t_f.
                string equationWithUnits = FormulasBlock.GetNewFormula("r = NO UNIT");
                // The setting is parsed as an EUnitSystem name. A value that does not parse gives
                // NoUnit, which, like any other unlisted system, keeps the placeholder text.
                if (!Enum.TryParse(SharedAppSettings.Default.DefaultUnitSystem, out EUnitSystem unitSystem))
                    unitSystem = EUnitSystem.NoUnit;
                if (unitSystem == EUnitSystem.CzechMetric)
                    equationWithUnits = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.0154 \\cdot (t_f - 6) )");
                if (unitSystem == EUnitSystem.UK)
                    equationWithUnits = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.4 \\cdot (t_f - 0.25) )");

                // t_f is formatted with the THICKNESS converter and nested under the r formula
                // instead of being listed as its own top-level row.
                string tfExplanation = FormulasBlock.GetNewExplanation("t_{f}=", S.ToStr(ctx.FillerPlatesPackTh, ConverterType.THICKNESS), S.ThicknessUnitStr, _explanationsResourceProvider.GetString("FillersThickness"));
                string rExplanation = S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("FillersReductionFactor"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Shear_capacity_reduction_factor_r));
                // Nesting order: the r explanation text, then a list holding the r formula and an
                // inner list with the t_f row. The r value shown is ctx.ShearReductionFactor and
                // is not recomputed here.
                rExplanation += FormulasBlock.UlWrapper(equationWithUnits + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(tfExplanation)));
                formulasBlock.AddNewExplanation("r =", S.ToStr(ctx.ShearReductionFactor), null, rExplanation, true);

                formulasBlock.GetExplanations();
                formulasBlock.NewBlankLine();
            }
            else
            {
                // Without reduction the formula omits r, but the other rows match the reduced
                // branch, so any change to the F_{nv}, A_b, φ or k_{b,θ} rows must be made in both
                // branches.
                if (ctx.FireDesign)
                {
                    formulasBlock.NewEquation(
                        "\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b \\cdot k_{b,\\theta}=",
                        S.ToStr(ctx.BoltShearResistance),
                        S.ForceUnitStr,
                        rel,
                        "V =",
                        S.ToStr(ctx.BoltShearForce),
                        S.ForceUnitStr);
                }
                else
                {
                    formulasBlock.NewEquation(
                        "\\phi R_n = \\phi \\cdot F_{nv} \\cdot A_b =",
                        S.ToStr(ctx.BoltShearResistance),
                        S.ForceUnitStr,
                        rel,
                        "V =",
                        S.ToStr(ctx.BoltShearForce),
                        S.ForceUnitStr);
                }

                formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
                formulasBlock.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_Strength_nt_nv)));
                formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea), S.AreaUnitStr, _explanationsResourceProvider.GetString("AbGross"));
                formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBoltTensionShear), null, _explanationsResourceProvider.GetString("PhiTS"));
                
                if (ctx.FireDesign)
                    formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
                
                formulasBlock.GetExplanations();
                formulasBlock.NewBlankLine();
            }

            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Gets a formulas for bolt bearing verification
        /// </summary>
        /// <param name="ctx">Data obtained from CBFEM</param>
        /// <param name="S">A string provider</param>
        public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            // The pass sign comes from ctx.UnityCheckBearing. Only the φR_n row uses it; the R_n
            // limit row below is shown with "<=" in both branches.
            string rel = ctx.UnityCheckBearing <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            // A bolt in bending cites two references joined by ", "; otherwise only the
            // bearing-strength reference is given.
            string codeReference = ctx.IsBoltInBending == true ? 
                S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bearing_strength_Rn_) + ", " + 
                S.CodeReferenceProvider.GetSteel(ReferenceSteel.BearingStrengthInBendingWhenLoadedInCommonDirection) 
                : 
                S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bearing_strength_Rn_);

            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(_explanationsResourceProvider.GetString("BearCheck"), codeReference);

            // Chooses the right-hand bearing term that follows the ctx.BearingCoeff number:
            // F_y·A_{pb} for a bolt in bending, d·t·F_u otherwise.
            string loadProjectedFormulaPart = ctx.IsBoltInBending == true ? " \\cdot F_y \\cdot A_{pb}" : " \\cdot d \\cdot t \\cdot F_u ";
            // This equation passes a null value and unit, so it shows only the symbolic tear-out
            // limit against the bearing limit, with the two coefficients from ctx inserted as
            // numbers. Fire design appends k_{b,θ} to both sides.
            if (ctx.FireDesign)
            {
                formulasBlock.NewEquation(
                    "R_n = " + S.ToStr(ctx.TearOutCoeff) + " \\cdot l_c \\cdot t \\cdot F_u \\cdot k_{b,\\theta}",
                    null,
                    null,
                    FormulasBlock.GetHTMLRel("<="),
                    S.ToStr(ctx.BearingCoeff) + loadProjectedFormulaPart + " \\cdot k_{b,\\theta}");
            }
            else
            {
                formulasBlock.NewEquation(
                "R_n = " + S.ToStr(ctx.TearOutCoeff) + " \\cdot l_c \\cdot t \\cdot F_u ",
                null,
                null,
                FormulasBlock.GetHTMLRel("<="),
                S.ToStr(ctx.BearingCoeff) + loadProjectedFormulaPart);
            }

            // The numeric result row: ctx.BoltBearingResistance against ctx.BearingForce, with the
            // pass sign chosen above.
            formulasBlock.NewEquation(
                "\\phi R_n = ",
                S.ToStr(ctx.BoltBearingResistance),
                S.ForceUnitStr,
                rel,
                "V =",
                S.ToStr(ctx.BearingForce),
                S.ForceUnitStr);

            formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
            formulasBlock.AddNewExplanation("l_c =", S.ToStr(ctx.BearingCriticalDist), S.LengthUnitStr, _explanationsResourceProvider.GetString("TearoutDistAISC"));
            formulasBlock.AddNewExplanation("t =", S.ToStr(ctx.BearingPlateThickness), S.ThicknessUnitStr, _explanationsResourceProvider.GetString("TearoutPlateThickness"));
            formulasBlock.AddNewExplanation("d =", S.ToStr(ctx.ConnectorDiameter), S.ThicknessUnitStr, _explanationsResourceProvider.GetString("dBolt"));
            formulasBlock.AddNewExplanation("F_u =", S.ToStr(ctx.BearingPlateFu), S.StressUnitStr, _explanationsResourceProvider.GetString("FuPlate"));
            // F_y and A_{pb} are explained only for a bolt in bending, the only case whose formula
            // uses them.
            if (ctx.IsBoltInBending)
            {
                // The projected area is computed here as d·t; for example, d = 20 and t = 10 give
                // 200. It is used only for display and does not feed ctx.BoltBearingResistance.
                double bearingArea = ctx.ConnectorDiameter * ctx.BearingPlateThickness;
                formulasBlock.AddNewExplanation("F_y =", S.ToStr(ctx.BearingPlateFy), S.StressUnitStr, _explanationsResourceProvider.GetString("SpecifiedMinimumYieldStress"));
                formulasBlock.AddNewExplanation("A_{pb} = d \\cdot t = ", S.ToStr(bearingArea), S.AreaUnitStr, _explanationsResourceProvider.GetString("ProjectedAreaInBearing"));
            }
            // Bearing uses its own factor ctx.PhiBearing, not the tension/shear φ.
            formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBearing), null, _explanationsResourceProvider.GetString("PhiBearingHoles"));
            
            if (ctx.FireDesign)
                formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
            
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();


            return formulasBlock.GetFormulasBlock();
        }

        /// <summary>
        /// Shows the combined tension–shear check when ctx.InteractionTensionShear is non-zero.
        /// Otherwise it shows only a header and a message chosen from ctx.InteractionCheckOutcome.
        /// </summary>
        public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
        {
            FormulasBlock formulasBlock = new FormulasBlock();

            if (!ctx.InteractionTensionShear.IsZero())
            {
                // A non-zero interaction value is compared with 1.0, so 0.95 gives ">=" and 1.3
                // gives "<".
                string rel = ctx.InteractionTensionShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
                formulasBlock.NewHeader(_explanationsResourceProvider.GetString("InterCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Interaction_check_combined_tension_and_shear));

                // The residual resistance ctx.ResidualTensileResistance is set against the same
                // tension force used by the plain tension check.
                formulasBlock.NewEquation(
                    "\\phi R_n = \\phi \\cdot F'_{nt} \\cdot A_b =",
                    S.ToStr(ctx.ResidualTensileResistance),
                    S.ForceUnitStr,
                    rel,
                    "F_t =",
                    S.ToStr(ctx.BoltTensionForce),
                    S.ForceUnitStr);

                formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

                // Symbolic F'_{nt} formula; in fire design k_{b,θ} multiplies both F_{nt} and
                // F_{nv}. The constant goes through S.ToStr with the flag true, like the other
                // constants printed in these formulas.
                string fntEquationStr = ctx.FireDesign ?
                FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} \\cdot k_{b,\\theta} - \\frac{f_{rv} \\cdot F_{nt} \\cdot k_{b,\\theta}}{\\phi \\cdot F_{nv}\\cdot k_{b,\\theta}} \\le F_{nt}\\cdot k_{b,\\theta}", _explanationsResourceProvider.GetString("Where").ToLower()) 
                    :
                FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} - \\frac{f_{rv} \\cdot F_{nt}}{\\phi \\cdot F_{nv}} \\le F_{nt}", _explanationsResourceProvider.GetString("Where").ToLower());

                // F_{nt} is shown as a cited table value when ctx.IsFntTableValue is set, and
                // otherwise as a multiple of F_{ub}. In both cases the number printed is ctx.Fnt.
                string fntExplanationStr = ctx.IsFntTableValue ?
                FormulasBlock.GetNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_Strength_nt_nv)))
                    :
                FormulasBlock.GetNewExplanation("F_{nt} = " + S.ToStr(0.75, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnt), S.StressUnitStr, _explanationsResourceProvider.GetString("FntCustom"));
                
                // F_{nv} has three cases: a cited table value, or one of two multiples of F_{ub}
                // chosen by ctx.ShearPlaneThread. Both multiple-of-F_{ub} cases use the same
                // explanation key.
                string fnvExplanationStr = ctx.IsFnvTableValue ? 
                FormulasBlock.GetNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_Strength_nt_nv)))
                    : 
                ctx.ShearPlaneThread ? 
                    FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.45, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv), S.StressUnitStr, _explanationsResourceProvider.GetString("FnvCustomThread")) 
                    : 
                    FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.563, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv), S.StressUnitStr, _explanationsResourceProvider.GetString("FnvCustomThread"));
                
                // f_{rv} and the combined φ appear only inside the F'_{nt} explanation, not as
                // top-level rows.
                string frvExplanationStr = FormulasBlock.GetNewExplanation("f_{rv} =", S.ToStr(ctx.Frv), S.StressUnitStr, _explanationsResourceProvider.GetString("frv"));
                string phiExplanationStr = FormulasBlock.GetNewExplanation("\\phi =", S.ToStr(ctx.PhiTensileShearCombined), null, _explanationsResourceProvider.GetString("PhiCombo"));

                // Nested layout: the FntMod text, then a list with the F'_{nt} formula and an
                // inner list of the F_{nt}, F_{nv}, f_{rv} and φ rows, in that order.
                string fntModExplanation = _explanationsResourceProvider.GetString("FntMod") + FormulasBlock.UlWrapper(fntEquationStr + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fntExplanationStr + fnvExplanationStr + frvExplanationStr + phiExplanationStr)));
                // The F'_{nt} value shown is ctx.TensileStressInInteraction; nothing here
                // evaluates the formula.
                formulasBlock.AddNewExplanation("F'_{nt} =", S.ToStr(ctx.TensileStressInInteraction), S.StressUnitStr, fntModExplanation, true);

                formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea), S.AreaUnitStr, _explanationsResourceProvider.GetString("AbGross"));
                
                if (ctx.FireDesign)
                    formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
                
                
            } else
            {
                // For a zero interaction value the header cites the Bolt_LTA reference and the
                // body is only the outcome message, with no equation or explanation rows.
                formulasBlock.NewHeader(_explanationsResourceProvider.GetString("InterCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_LTA));
                formulasBlock.NewPlainHtml(BoltFormulasAISC.GetInteractionTensionShearMessage(ctx.InteractionCheckOutcome, _explanationsResourceProvider), true);
                formulasBlock.NewBlankLine();
            }
            // Runs after both branches; in the zero-interaction branch it follows an earlier blank
            // line, which gives two blank lines.
            formulasBlock.GetExplanations();
            formulasBlock.NewBlankLine();

            return formulasBlock.GetFormulasBlock();
        }
    }
}
