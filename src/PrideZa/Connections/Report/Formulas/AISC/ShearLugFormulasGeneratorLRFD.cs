/*
 * Builds the LRFD report blocks for a base-plate shear lug, covering concrete bearing capacity and
 * concrete breakout. Each method picks the comparison sign from the result's unity check and
 * writes one headline equation of capacity against the lug shear V. It then writes a "where" list
 * in which some entries carry nested formulas with their own inputs. Capacities, forces and
 * factors are all read from BasePlateShearCheckResData. The code here only decides which terms and
 * coefficients are printed.
 */
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AISC
{
    public class ShearLugFormulasGeneratorLRFD : IShearLugFormulasGeneratorAISC
    {
        private IExplanationsResourceProvider explanationsResourceProvider;

        /// <inheritdoc cref="ShearLugFormulasGeneratorLRFD"/>
        public ShearLugFormulasGeneratorLRFD(IExplanationsResourceProvider explanationsResourceProvider)
        {
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <inheritdoc/>
        public string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            // A unity check at or below 1 prints ">=", and above 1 prints "<", so exactly 1.0
            // counts as passing.
            string comparison = ctx.UnityCheckBearingCapacity <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fg = new FormulasBlock();
            fg.NewHeader(explanationsResourceProvider.GetString("BearCapacityCheck"),
                S.CodeReferenceProvider.GetCommon(ReferenceCommon.Anchors_SlipEndY_L11));

            // The anchor term phi K_c (N_y - P_a) is printed only when N_y exceeds P_a. For
            // example, N_y of 120 kN and P_a of 50 kN add the term, while N_y equal to or below
            // P_a drops it and adds the note below. Pbr is read from the results in both cases.
            bool hasSlipEndY = ctx.Ny - ctx.Pa > 0;
            string slipEndY = hasSlipEndY ? " + \\phi \\cdot " + "K_c" + " \\cdot " + "(N_y - P_a)" : string.Empty;

            fg.NewEquation(@"\phi_c P_{br} = \phi \cdot " + S.ToStr(1.3, true) + @" \cdot f_c' \cdot A_1" + slipEndY + " =",
                S.ToStr(ctx.Pbr, ConverterType.Force), S.ForceUnitStr,
                comparison, "V =",
                S.ToStr(ctx.ShearLugForce, ConverterType.Force), S.ForceUnitStr);

            if (!hasSlipEndY)
            {
                fg.NewSimpleNote(explanationsResourceProvider.GetString("EffectOfTensionAnchorsNotConsidered"));
            }

            fg.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");
            fg.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBr, true), null, explanationsResourceProvider.GetString("phiBr"));
            fg.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.Stress), S.StressUnitStr,
                explanationsResourceProvider.GetString("fc"));
            fg.AddNewExplanation("A_1 =", S.ToStr(ctx.ShearLugProjectionArea, ConverterType.BoltLength), S.AreaUnitStr,
                explanationsResourceProvider.GetString("A1Bearing"));
            fg.AddNewExplanation("K_c =", S.ToStr(ctx.Kc), null, explanationsResourceProvider.GetString("confinementCoeff"));

            // N_y gets its own nested formula, n A_se F_y, with the tensioned-anchor count,
            // tensile area and yield strength listed under it.
            var nyEquation = FormulasBlock.GetNewFormula(@"N_y = n \cdot A_{se} \cdot F_y",
                explanationsResourceProvider.GetString("Where").ToLower());
            var nyEquation_nExplanation = FormulasBlock.GetNewExplanation(@"n =", S.ToStr(ctx.NumOfTensionedAnchors, true), null,
                explanationsResourceProvider.GetString("numOfTensAnc"), null, " ", true);
            var nyEquation_aseExplanation = FormulasBlock.GetNewExplanation(@"A_{se} =", S.ToStr(ctx.ConnectorTensileArea, ConverterType.BoltLength), S.AreaUnitStr,
                explanationsResourceProvider.GetString("Ase"), null, " ", true);
            var nyEquation_fyExplanation = FormulasBlock.GetNewExplanation(@"F_y = ", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr,
                explanationsResourceProvider.GetString("Fy"), null, " ", true);
            string expNy = explanationsResourceProvider.GetString("Ny") + FormulasBlock.UlWrapper(nyEquation + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(
                    nyEquation_nExplanation + nyEquation_aseExplanation + nyEquation_fyExplanation)));

            // The N_y and P_a printed here are the same values tested in hasSlipEndY, so the
            // listed values show why the anchor term is present or absent.
            fg.AddNewExplanation("N_y = ", S.ToStr(ctx.Ny, ConverterType.Force), S.ForceUnitStr, expNy, true, true);
            fg.AddNewExplanation("P_a =", S.ToStr(ctx.Pa, ConverterType.Force), S.ForceUnitStr, explanationsResourceProvider.GetString("Pa"));

            fg.GetExplanations();
            fg.NewBlankLine();

            return fg.GetFormulasBlock();
        }

        /// <inheritdoc/>
        public string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
        {
            string comparison = ctx.UnityCheckConeBreakoutResistance <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fg = new FormulasBlock();
            fg.NewHeader(explanationsResourceProvider.GetString("CrtBreakoutCheck"), "ACI 349 – B11");

            // The coefficient before sqrt(f_c') depends only on the unit system: metric units
            // print 0.33 and any other system prints 4.0. Vcb is read from the results either way.
            string fck = FormulasGenerator.AreUnitsMetric(S.UnitConverterWrapper) ? S.ToStr(0.33, true) : S.ToStr(4.0, true);

            fg.NewEquation(@"\phi V_{cb} = \phi \cdot \Psi_{\alpha,v} \cdot A_{vc} \cdot" + fck + @"\cdot \sqrt{f_c'} =",
                S.ToStr(ctx.Vcb, ConverterType.Force), S.ForceUnitStr,
                comparison, "V =",
                S.ToStr(ctx.ShearLugForce, ConverterType.Force), S.ForceUnitStr);

            fg.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.Plain, "span");
            fg.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiS, true), null, explanationsResourceProvider.GetString("phiS"));

            // Psi_alpha,V is explained through a nested formula in alpha_V. At alpha_V = 0 the
            // formula gives 1. At 90 degrees the denominator becomes 0.25, so it gives 2.
            var psiEquation = FormulasBlock.GetNewFormula(@"\Psi_{\alpha,V} = \sqrt{\frac{1}{(\cos  \space \alpha_V)^2 + (" + S.ToStr(0.5, true) + @" \cdot \sin \alpha_V)^2}}",
                explanationsResourceProvider.GetString("Where").ToLower());
            var psiEquation_alphaExplanation = FormulasBlock.GetNewExplanation(@"\alpha_V=", S.ToStr(ctx.alphaV, ConverterType.Angle), S.AngleUnitStr,
                explanationsResourceProvider.GetString("AlphaV_AM"), null, " ", true);
            string expPsi = explanationsResourceProvider.GetString("psiAlphaVShearLug") + FormulasBlock.UlWrapper(psiEquation + FormulasBlock.LiWrapper(
                    FormulasBlock.UlWrapper(psiEquation_alphaExplanation)));

            // The printed Psi value is psiAlphaV from the results. The formula above is shown for
            // display only.
            fg.AddNewExplanation("\\Psi_{\\alpha,V} =", S.ToStr(ctx.psiAlphaV, true), null, expPsi, true, true);
            fg.AddNewExplanation("A_{vc} =", S.ToStr(ctx.AvcConeBreakoutArea, ConverterType.BoltLength), S.AreaUnitStr,
                explanationsResourceProvider.GetString("AvcShearLug"));
            fg.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.Stress), S.StressUnitStr,
                explanationsResourceProvider.GetString("fc"));

            fg.GetExplanations();
            fg.NewBlankLine();

            return fg.GetFormulasBlock();
        }
    }
}
