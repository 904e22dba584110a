/*
 * Renders the EN pin connection check results as an HTML report of formulas, substituted values
 * and explanations. GetFormulas is the entry point. It casts the result data to PinCheckResData
 * and fills one TexGenerator with blocks from either the fire set or the normal set of private
 * builders, then adds a detailing message when needed. Each builder makes its own FormulasBlock in
 * the same order: header, headline equation with a relation sign, a "Where" line, explanation
 * rows, GetExplanations, blank line. Resistances, forces and unity checks are read from the data,
 * not computed; only the fire builders derive two components through FireDesignFormulaHelper.
 */
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.EN
{
    /// <inheritdoc />
    public class PinFormulasEN : FormulasGenerator
    {
        /// <summary>
        /// Supplies, by key, the "Where" label and most symbol descriptions used in the explanation
        /// rows. It is set once in the constructor and not reassigned afterwards.
        /// </summary>
        private IExplanationsResourceProvider _explanationsResourceProvider;
        /// <summary>
        /// Supplies, by key, the block header titles and the descriptions of safety factors,
        /// resistance components and fire factors.
        /// </summary>
        private ICheckResultDetailsResourceProvider _checkResultDetailsResourceProvider;


        /// <summary>
        /// Initializes a new instance of the <see cref="PinFormulasEN"/> class.
        /// </summary>
        public PinFormulasEN(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
            : base()
        {
            // Both providers are stored without a null check. A null provider only shows up as a
            // NullReferenceException at the first GetString call during GetFormulas.
            _explanationsResourceProvider = explanationsResourceProvider;
            _checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
        }
        
        /// <summary>
        /// Builds the shear check for ordinary design. The headline puts the stored
        /// ctx.PinShearResistance against ctx.PinShearForce, followed by rows for A, f_up and
        /// gamma_M2. The coefficient and fraction are static text, so editing them changes only
        /// what is printed, never the value beside them.
        /// </summary>
        private string GetPinShearResistanceFormula(PinCheckResData ctx)
        {            
            // The relation sign comes from the stored values. Resistance 50 against force 60 gives
            // "<", while equal values such as 60 and 60 give ">=", so a check exactly at capacity
            // reads as passing.
            string rel = ctx.PinShearResistance >= ctx.PinShearForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"); 
            
            FormulasBlock fb = new FormulasBlock();
            // The code reference is an offset from the EN1993_1_8SS enum member. The shear,
            // bearing, bending and both combined headers use the same offset, and contact bearing
            // uses a different one.
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("ShearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 52));            
            // Every headline passes its arguments to NewEquation in the same order: left text,
            // value and unit, then relation, then right text, value and unit.
            fb.NewEquation("F_{v,Rd} = \\frac{" + ToStr(0.6, true) + " A f_{up}}{\\gamma_{M2}} = ", ToStr(ctx.PinShearResistance, ConverterType.Force), ForceUnitStr,
                           rel, "F_{v,Ed} = ", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr);

            // Each builder writes the "Where" line and a blank line before its first
            // AddNewExplanation row.
            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("A = ", ToStr(ctx.PinCrossSectionalArea, ConverterType.Area), AreaUnitStr, _explanationsResourceProvider.GetString("PinCrossSectionalArea"));
            fb.AddNewExplanation("f_{up} = ", ToStr(ctx.PinUltimateTensileStrength, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinUltimateTensileStrength"));
            // Safety factors pass null as the unit and use ConverterType.NoRoundCheckRes. Forces,
            // lengths and stresses pass a matching converter type and unit string instead.
            fb.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.GammaM2, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));

            // The return value is ignored, so the call is made for its effect on fb. In every
            // builder it comes after all AddNewExplanation rows of the block.
            fb.GetExplanations();

            fb.NewBlankLine();

            // The finished block string is handed by GetFormulas to
            // TexGenerator.AddCalculationDescription.
            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the shear check for fire design. The headline labels ctx.PinShearResistance as
        /// the minimum of the ordinary resistance F_v,Rd and the fire resistance F_v,t,Rd. The rows
        /// below show both components, derived from that stored value.
        /// </summary>
        private string GetPinShearResistanceFireFormula(PinCheckResData ctx)
        {                                                
            string rel = ctx.PinShearResistance >= ctx.PinShearForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            // Fire resistance blocks cite EN1993_1_2SS with no offset, instead of the offset
            // reference used by the ordinary checks.
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("ShearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_2SS));
            // In this interpolated string, doubled braces print as single braces, so the text
            // reads \mathrm{min \{F_{v,Rd}, F_{v,t,Rd}\}} = .
            fb.NewEquation($"\\mathrm{{min \\{{F_{{v,Rd}}, F_{{v,t,Rd}}\\}}}} = ", ToStr(ctx.PinShearResistance, ConverterType.Force), ForceUnitStr,
                           rel, "F_{v,Ed} = ", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr);

            // Both components come from the same stored resistance and an adapting factor built
            // from k_b,theta, gamma_M2 and gamma_M,fi. GetResistanceForEPS gives the value shown
            // as F_v,Rd, and GetResistanceForFire gives the one shown as F_v,t,Rd. The factor is
            // computed once for each of the two calls.
            var eps = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinShearResistance, GetAdaptingFactorForFireShear(ctx));
            var fire = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinShearResistance, GetAdaptingFactorForFireShear(ctx));

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // This row shows the derived eps value rather than ctx.PinShearResistance, which the
            // headline already shows as the governing minimum.
            fb.AddNewExplanation("F_{v,Rd} = \\frac{" + ToStr(0.6, true) + " A f_{up}}{\\gamma_{M2}} = ", ToStr(eps, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistance"));
            fb.AddNewExplanation("A = ", ToStr(ctx.PinCrossSectionalArea, ConverterType.Area), AreaUnitStr, _explanationsResourceProvider.GetString("PinCrossSectionalArea"));
            fb.AddNewExplanation("f_{up} = ", ToStr(ctx.PinUltimateTensileStrength, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinUltimateTensileStrength"));
            fb.AddNewExplanation("\\gamma_{M2} = ", ToStr(ctx.GammaM2, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            // The printed relation F_v,t,Rd = F_v,Rd k_b,theta gamma_M2 / gamma_M,fi names the
            // same three inputs that GetAdaptingFactorForFireShear passes to the helper.
            fb.AddNewExplanation("F_{v,t,Rd} = F_{v,Rd} \\space k_{b, \\theta} \\frac{ \\gamma_{M2}}{ \\gamma_{M,fi}} = ", ToStr(fire, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistanceFire"));
            fb.AddNewExplanation("k_{b, \\theta} = ", ToStr(ctx.FactorKbTheta, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
            fb.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactorFire"));

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bearing check for ordinary design. The force compared is
        /// PinBearingForceForBearing. The same field is reused for the serviceability line of
        /// replaceable pins, while contact bearing reads a separate force field.
        /// </summary>
        private string GetPinBearingResistanceFormula(PinCheckResData ctx)
        {            
            string rel = ctx.PinBearingResistance >= ctx.PinBearingForceForBearing ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("BearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 52));
            fb.NewEquation("F_{b,Rd} = \\frac{" + ToStr(1.5, true) + " t d f_{y}}{\\gamma_{M0}} = ", ToStr(ctx.PinBearingResistance, ConverterType.Force), ForceUnitStr,
                           rel, "F_{b,Ed} = ", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr);

            // Replaceable pins get a second line comparing PinReplaceableBearingResistance with
            // the same bearing force, each line with its own relation sign. For example, with a
            // force of 60, a resistance of 120 shows ">=" while a serviceability resistance of 48
            // shows "<".
            if (ctx.IsPinReplaceable)
            {
                string rel_pinContact = ctx.PinReplaceableBearingResistance >= ctx.PinBearingForceForBearing ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
                fb.NewEquation("F_{b,Rd,ser} = \\frac{" + ToStr(0.6, true) + " t d f_{y}}{\\gamma_{M6,ser}} = ", ToStr(ctx.PinReplaceableBearingResistance, ConverterType.Force), ForceUnitStr,
                               rel_pinContact, "F_{b,Ed,ser} = ", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr);
            }
            
            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // Thickness and diameter both use ConverterType.Thickness and ThicknessUnitStr, so d
            // is printed in the same length unit as t.
            fb.AddNewExplanation("t = ", ToStr(ctx.ConnectedPartThicknessForBearing, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("ConnectedPartThickness"));
            fb.AddNewExplanation("d = ", ToStr(ctx.PinDiameter, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("PinDiameter"));
            fb.AddNewExplanation("f_{y} = ", ToStr(ctx.DecisiveYieldStrengthForBearing, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("DecisiveYieldStrengthForBearing"));
            fb.AddNewExplanation("\\gamma_{M0} = ", ToStr(ctx.GammaM0, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));

            // gamma_M6,ser is listed only when the serviceability line was added above, so every
            // factor in the shown equations has a row. It reuses the "SafetyFactor" description of
            // gamma_M0.
            if (ctx.IsPinReplaceable)
            {
                fb.AddNewExplanation("\\gamma_{M6,ser} = ", ToStr(ctx.GammaM6ser, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            }

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bearing check for fire design. It follows the fire shear block, but uses the
        /// bearing resistance and gamma_M0 in the adapting factor. It has no serviceability line,
        /// even for replaceable pins.
        /// </summary>
        private string GetPinBearingResistanceFireFormula(PinCheckResData ctx)
        {                        
            string rel = ctx.PinBearingResistance >= ctx.PinBearingForceForBearing ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("BearCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_2SS));
            // The two interpolated pieces are joined with +, and doubled braces again print as
            // single braces.
            fb.NewEquation($"\\mathrm{{min \\{{F_{{b,Rd}}, F_{{b,t,Rd}}\\}}}}" + $" = ", ToStr(ctx.PinBearingResistance, ConverterType.Force), ForceUnitStr,
                           rel, "F_{b,Ed} = ", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr);

            // GetAdaptingFactorForFireBearing passes gamma_M0 rather than gamma_M2, matching the
            // F_b,t,Rd relation printed below.
            var eps = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinBearingResistance, GetAdaptingFactorForFireBearing(ctx));
            var fire = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinBearingResistance, GetAdaptingFactorForFireBearing(ctx));

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // F_b,Rd shows the derived eps value, under the same printed formula as the headline
            // of the ordinary bearing check.
            fb.AddNewExplanation("F_{b,Rd} = \\frac{" + ToStr(1.5, true) + " t d f_{y}}{\\gamma_{M0}} = ", ToStr(eps, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("BearResistance"));
            fb.AddNewExplanation("t = ", ToStr(ctx.ConnectedPartThicknessForBearing, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("ConnectedPartThickness"));
            fb.AddNewExplanation("d = ", ToStr(ctx.PinDiameter, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("PinDiameter"));
            fb.AddNewExplanation("f_{y} = ", ToStr(ctx.DecisiveYieldStrengthForBearing, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("DecisiveYieldStrengthForBearing"));
            fb.AddNewExplanation("\\gamma_{M0} = ", ToStr(ctx.GammaM0, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            fb.AddNewExplanation("F_{b,t,Rd} = F_{b,Rd} \\space k_{b, \\theta} \\frac{ \\gamma_{M0}}{ \\gamma_{M,fi}} = ", ToStr(fire, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("BearResistanceFire"));
            fb.AddNewExplanation("k_{b, \\theta} = ", ToStr(ctx.FactorKbTheta, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
            fb.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactorFire"));

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bending check for ordinary design. M_Rd is compared with the moment stored in
        /// PinBendingForce, with W_el and f_yp as inputs. Replaceable pins add a serviceability
        /// line.
        /// </summary>
        private string GetPinBendingResistanceFormula(PinCheckResData ctx)
        {            
            string rel = ctx.PinBendingResistance >= ctx.PinBendingForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("BendingResistanceCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 52));
            fb.NewEquation("M_{Rd} = \\frac{" + ToStr(1.5, true) + " W_{el} f_{yp}}{\\gamma_{M0}} = ", ToStr(ctx.PinBendingResistance, ConverterType.Moment), MomentUnitStr,
                           rel, "M_{Ed} = ", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr);

            if (ctx.IsPinReplaceable)
            {
                // Serviceability bending compares PinReplaceableBendingResistance with the same
                // PinBendingForce, so M_Ed and M_Ed,ser always print the same value.
                string rel_bending = ctx.PinReplaceableBendingResistance >= ctx.PinBendingForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
                fb.NewEquation("M_{Rd,ser} = \\frac{" + ToStr(0.8, true) + " W_{el} f_{yp}}{\\gamma_{M6,ser}} = ", ToStr(ctx.PinReplaceableBendingResistance, ConverterType.Moment), MomentUnitStr,
                               rel_bending, "M_{Ed,ser} = ", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr);
            }
            
            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // The section modulus is formatted with ConverterType.Volume and the cubic length unit
            // Length3UnitStr.
            fb.AddNewExplanation("W_{el} = ", ToStr(ctx.PinSectionModulus, ConverterType.Volume), Length3UnitStr, _explanationsResourceProvider.GetString("PinSectionModulus"));
            fb.AddNewExplanation("f_{yp} = ", ToStr(ctx.PinYieldStrength, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinYieldStrength"));
            fb.AddNewExplanation("\\gamma_{M0} = ", ToStr(ctx.GammaM0, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));

            // As in bearing, gamma_M6,ser is listed only for replaceable pins, in step with the
            // extra equation.
            if (ctx.IsPinReplaceable)
            {
                fb.AddNewExplanation("\\gamma_{M6,ser} = ", ToStr(ctx.GammaM6ser, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            }

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bending check for fire design, shaped like the other fire blocks. The stored
        /// PinBendingResistance is labelled as the governing minimum of M_Rd and M_t,Rd.
        /// </summary>
        private string GetPinBendingResistanceFireFormula(PinCheckResData ctx)
        {                        
            string rel = ctx.PinBendingResistance >= ctx.PinBendingForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("BendingResistanceCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_2SS));
            fb.NewEquation($"\\mathrm{{min \\{{M_{{Rd}}, M_{{t,Rd}}\\}}}}" + $" = ", ToStr(ctx.PinBendingResistance, ConverterType.Moment), MomentUnitStr,
                           rel, "M_{Ed} = ", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr);

            // GetAdaptingFactorForFireBending passes the same inputs as the bearing factor
            // (k_b,theta, gamma_M0, gamma_M,fi), so both give the same factor for the same data.
            var eps = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinBendingResistance, GetAdaptingFactorForFireBending(ctx));
            var fire = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinBendingResistance, GetAdaptingFactorForFireBending(ctx));

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("M_{Rd} = \\frac{" + ToStr(1.5, true) + " W_{el} f_{yp}}{\\gamma_{M0}} = ", ToStr(eps, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistance"));
            fb.AddNewExplanation("W_{el} = ", ToStr(ctx.PinSectionModulus, ConverterType.Volume), Length3UnitStr, _explanationsResourceProvider.GetString("PinSectionModulus"));
            fb.AddNewExplanation("f_{yp} = ", ToStr(ctx.PinYieldStrength, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinYieldStrength"));
            fb.AddNewExplanation("\\gamma_{M0} = ", ToStr(ctx.GammaM0, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            // The fire component row restates its relation to M_Rd with the same factors named in
            // the adapting factor call above.
            fb.AddNewExplanation("M_{t,Rd} = M_{Rd} \\space k_{b, \\theta} \\frac{ \\gamma_{M0}}{ \\gamma_{M,fi}} = ", ToStr(fire, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistanceFire"));
            fb.AddNewExplanation("k_{b, \\theta} = ", ToStr(ctx.FactorKbTheta, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("kbTheta"));
            fb.AddNewExplanation("\\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactorFire"));

            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the contact bearing stress check, which GetFormulas adds only for replaceable
        /// pins in ordinary design. It compares stresses rather than forces, and reads its own
        /// fields for thickness, force, elastic modulus and yield strength.
        /// </summary>
        private string GetPinContactBearingFormulas(PinCheckResData ctx)
        {
            // The relation compares stresses. For example, f_h,Rd 500 against sigma_h,Ed 420 shows
            // ">=".
            string rel = ctx.ContactBearingResistance >= ctx.ContactBearingStress ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("ContactBearingStressCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 51));
            fb.NewEquation("f_{h,Rd} = ", ToStr(ctx.ContactBearingResistance, ConverterType.Stress), StressUnitStr,
                           rel, "\\sigma_{h,Ed} = ", ToStr(ctx.ContactBearingStress, ConverterType.Stress), StressUnitStr);
            // This line and the next restate each side with its formula and the same stored value,
            // with no relation or right-hand side.
            fb.NewEquation("f_{h,Rd} = \\frac{" + ToStr(2.5, true) + "f_{y}}{\\gamma_{M6,ser}} = ", ToStr(ctx.ContactBearingResistance, ConverterType.Stress), StressUnitStr, false);
            // The square-root term names E, F_Ed,ser, d_0, d and t, and each of these gets an
            // explanation row below.
            fb.NewEquation("\\sigma_{h,Ed} = " + ToStr(0.591, false) + "\\sqrt{\\frac{E F_{Ed,ser} (d_{0} - d)}{d^2 t}} = ", ToStr(ctx.ContactBearingStress, ConverterType.Stress), StressUnitStr, false);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("E = ", ToStr(ctx.ModulusOfElasticityForContactBearing, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("ModulusOfElasticity"));
            // F_Ed,ser shows PinBearingForceForContactBearing, a separate field from the
            // PinBearingForceForBearing used in the bearing check.
            fb.AddNewExplanation("F_{Ed,ser} =", ToStr(ctx.PinBearingForceForContactBearing, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingForce"));
            fb.AddNewExplanation("d_{0} = ", ToStr(ctx.PinHoleDiameter, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("PinHoleDiameter"));
            fb.AddNewExplanation("d = ", ToStr(ctx.PinDiameter, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("PinDiameter"));
            fb.AddNewExplanation("t = ", ToStr(ctx.ConnectedPartThicknessForContactBearing, ConverterType.Thickness), ThicknessUnitStr, _explanationsResourceProvider.GetString("ConnectedPartThickness"));
            fb.AddNewExplanation("f_{y} = ", ToStr(ctx.YieldStrengthForContactBearing, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("DesignYieldStrength"));
            // Only gamma_M6,ser is listed, because it is the only safety factor in the two contact
            // bearing formulas.
            fb.AddNewExplanation("\\gamma_{M6,ser} = ", ToStr(ctx.GammaM6ser, ConverterType.NoRoundCheckRes), null, _checkResultDetailsResourceProvider.GetString("SafetyFactor"));
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the shear utilization summary for ordinary design. The maximum of the ratios is
        /// read from ctx.MaxUnityCheckShear and compared with 1.
        /// </summary>
        private string GetMaxUnityCheckShear(PinCheckResData ctx)
        {            
            // Unity checks reverse the sign test. A value of 0.85 shows "<=", exactly 1 still
            // shows "<=", and 1.02 shows ">".
            string rel = ctx.MaxUnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock fb = new FormulasBlock();            
            // This header uses the overload without a code reference, unlike the resistance
            // checks.
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("UtilShear"));

            // Replaceable pins list four ratios, adding serviceability bearing and contact stress;
            // other pins list only shear and bearing. The text describes the stored maximum and is
            // not evaluated here.
            string equationPart = ctx.IsPinReplaceable ? "\\max( \\frac{F_{v,Ed}}{F_{v,Rd}} ; \\frac{F_{b,Ed}}{F_{b,Rd}} ; \\frac{F_{b,Ed,ser}}{F_{b,Rd,ser}} ; \\frac{\\sigma_{h,Ed}}{f_{h,Rd}}) = " : "\\max( \\frac{F_{v,Ed}}{F_{v,Rd}} ; \\frac{F_{b,Ed}}{F_{b,Rd}} ) = ";
            // A null unit and a null right-hand label leave only the number 1 on the right of the
            // relation.
            fb.NewEquation(equationPart, ToStr(ctx.MaxUnityCheckShear,ConverterType.NoRoundCheckRes), null,
                           rel, null, ToStr(1.0, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearForce"));
            fb.AddNewExplanation("F_{v,Rd} =", ToStr(ctx.PinShearResistance, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearResistance"));
            fb.AddNewExplanation("F_{b,Ed} =", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingForce"));
            fb.AddNewExplanation("F_{b,Rd} =", ToStr(ctx.PinBearingResistance, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingResistance"));

            // These rows appear under the same condition as the extra ratios, so every symbol in
            // the printed maximum gets a row.
            if (ctx.IsPinReplaceable)
            {
                fb.AddNewExplanation("F_{b,Ed,ser} =", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingForce"));
                fb.AddNewExplanation("F_{b,Rd,ser} =", ToStr(ctx.PinReplaceableBearingResistance, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingResistance"));
                fb.AddNewExplanation("\\sigma_{h,Ed} =", ToStr(ctx.ContactBearingStress, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinContactBearingStress"));
                fb.AddNewExplanation("f_{h,Rd} =", ToStr(ctx.ContactBearingResistance, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("PinContactBearingResistance"));
            }
                            
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the shear utilization for fire design. Each ratio is written against the smaller
        /// of the ordinary and fire resistance, and replaceable pins add no terms.
        /// </summary>
        private string GetMaxUnityCheckShearFire(PinCheckResData ctx)
        {
            string rel = ctx.MaxUnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("UtilShear"));

            // The formula is fixed text for every pin; only the value from MaxUnityCheckShear and
            // its relation sign change.
            string equationPart = "\\max( \\frac{F_{v,Ed}}{\\min(F_{v,Rd};\\space F_{v,t,Rd})} ; \\frac{F_{b,Ed}}{\\min(F_{b,Rd};\\space F_{b,t,Rd})} ) = ";
            fb.NewEquation(equationPart, ToStr(ctx.MaxUnityCheckShear, ConverterType.NoRoundCheckRes), null, 
                           rel, null, ToStr(1, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // The four components are derived exactly as in the fire shear and bearing blocks, so
            // these rows print the same values as those blocks for the same data.
            var epsShear = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinShearResistance, GetAdaptingFactorForFireShear(ctx));
            var fireShear = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinShearResistance, GetAdaptingFactorForFireShear(ctx));

            var epsBearing = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinBearingResistance, GetAdaptingFactorForFireBearing(ctx));
            var fireBearing = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinBearingResistance, GetAdaptingFactorForFireBearing(ctx));

            fb.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearForce"));
            fb.AddNewExplanation("F_{v,Rd} =", ToStr(epsShear, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistance"));
            fb.AddNewExplanation("F_{v,t,Rd} =", ToStr(fireShear, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistanceFire"));
            fb.AddNewExplanation("F_{b,Ed} =", ToStr(ctx.PinBearingForceForBearing, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinBearingForce"));
            fb.AddNewExplanation("F_{b,Rd} =", ToStr(epsBearing, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("BearResistance"));
            fb.AddNewExplanation("F_{b,t,Rd} =", ToStr(fireBearing, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("BearResistanceFire"));
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bending utilization for ordinary design, reading the decisive ratio from
        /// UnityCheckPinBendingDecisive.
        /// </summary>
        private string GetMaxUnityCheckBending(PinCheckResData ctx)
        {            
            string rel = ctx.UnityCheckPinBendingDecisive <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

            FormulasBlock fb = new FormulasBlock();            
            // Null is passed explicitly as the code reference.
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("UtilBending"), null);

            // Without a replaceable pin, the formula is a single ratio with no max.
            string equationPart = ctx.IsPinReplaceable ? "\\max( \\frac{M_{Ed}}{M_{Rd}} ; \\frac{M_{Ed,ser}}{M_{Rd,ser}} ) = " : "\\frac{M_{Ed}}{M_{Rd}} = ";
            fb.NewEquation(equationPart, ToStr(ctx.UnityCheckPinBendingDecisive, ConverterType.NoRoundCheckRes), null,
                           rel, null, ToStr(1, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("M_{Ed} =", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingForce"));
            fb.AddNewExplanation("M_{Rd} =", ToStr(ctx.PinBendingResistance, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingResistance"));

            if (ctx.IsPinReplaceable)
            {
                fb.AddNewExplanation("M_{Ed,ser} =", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingForce"));
                fb.AddNewExplanation("M_{Rd,ser} =", ToStr(ctx.PinReplaceableBendingResistance, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingResistance"));
            }
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the bending utilization for fire design. It shows a single ratio of M_Ed to the
        /// smaller of M_Rd and M_t,Rd, with no serviceability term for any pin.
        /// </summary>
        private string GetMaxUnityCheckBendingFire(PinCheckResData ctx)
        {           
            string rel = ctx.UnityCheckPinBendingDecisive <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("UtilBending"), null);

            string equationPart = "\\frac{M_{Ed}}{\\min(M_{Rd};\\space M_{t,Rd})} = ";
            fb.NewEquation(equationPart, ToStr(ctx.UnityCheckPinBendingDecisive, ConverterType.NoRoundCheckRes), null,
                           rel, null, ToStr(1, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // The two bending components are derived from the stored resistance with the same
            // factor as in GetPinBendingResistanceFireFormula.
            var eps = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinBendingResistance, GetAdaptingFactorForFireBending(ctx));
            var fire = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinBendingResistance, GetAdaptingFactorForFireBending(ctx));

            fb.AddNewExplanation("M_{Ed} =", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingForce"));
            fb.AddNewExplanation("M_{Rd} =", ToStr(eps, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistance"));
            fb.AddNewExplanation("M_{t,Rd} =", ToStr(fire, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistanceFire"));            
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <summary>
        /// Builds the combined check for ordinary design: the sum of squared bending and shear
        /// ratios, read from UnityCheckPinCombinedShearAndBending. For example, a bending ratio of
        /// 0.6 and a shear ratio of 0.7 give 0.36 + 0.49 = 0.85, shown with "&lt;=".
        /// </summary>
        private string GetUnityCheckCombinedShearAndBending(PinCheckResData ctx)
        {
            string rel = ctx.UnityCheckPinCombinedShearAndBending <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("CombinedShearAndBendingCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 52));
            // The right side is the constant 1 with no label or unit, as in the utilization
            // blocks.
            fb.NewEquation("(\\frac{M_{Ed}}{M_{Rd}})^2 + (\\frac{F_{v,Ed}}{F_{v,Rd}})^2 = ", ToStr(ctx.UnityCheckPinCombinedShearAndBending, ConverterType.NoRoundCheckRes), null,
                           rel, null, ToStr(1.0, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            fb.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearForce"));
            fb.AddNewExplanation("F_{v,Rd} =", ToStr(ctx.PinShearResistance, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearResistance"));
            fb.AddNewExplanation("M_{Ed} =", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingForce"));
            fb.AddNewExplanation("M_{Rd} =", ToStr(ctx.PinBendingResistance, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingResistance"));
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }
        /// <summary>
        /// Builds the combined check for fire design. The shown value is the stored combined unity
        /// check, and the rows list both resistance components for shear and for bending.
        /// </summary>
        private string GetUnityCheckCombinedShearAndBendingFire(PinCheckResData ctx)
        {
            string rel = ctx.UnityCheckPinCombinedShearAndBending <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
            FormulasBlock fb = new FormulasBlock();
            fb.NewHeader(_checkResultDetailsResourceProvider.GetString("CombinedShearAndBendingCheck"), CodeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8SS + 52));
            // Both denominators in the printed formula use the minimum of the ordinary and fire
            // resistance, matching the fire utilization blocks.
            fb.NewEquation("(\\frac{M_{Ed}}{\\min(M_{Rd};\\space M_{t,Rd})})^2 + (\\frac{F_{v,Ed}}{\\min(F_{v,Rd};\\space F_{v,t,Rd})})^2 = ", ToStr(ctx.UnityCheckPinCombinedShearAndBending, ConverterType.NoRoundCheckRes), null,
                           rel, null, ToStr(1.0, true), null);

            fb.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));

            fb.NewBlankLine();

            // Each adapting factor is computed once here and reused for both the eps and the fire
            // call.
            var adaptingFactorShear = GetAdaptingFactorForFireShear(ctx);
            var epsShear = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinShearResistance, adaptingFactorShear);
            var fireShear = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinShearResistance, adaptingFactorShear);

            var adaptingFactorBending = GetAdaptingFactorForFireBending(ctx);
            var epsBending = FireDesignFormulaHelper.GetResistanceForEPS(ctx.PinBendingResistance, adaptingFactorBending);
            var fireBending = FireDesignFormulaHelper.GetResistanceForFire(ctx.PinBendingResistance, adaptingFactorBending);

            fb.AddNewExplanation("F_{v,Ed} =", ToStr(ctx.PinShearForce, ConverterType.Force), ForceUnitStr, _explanationsResourceProvider.GetString("PinShearForce"));
            fb.AddNewExplanation("F_{v,Rd} =", ToStr(epsShear, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistance"));
            fb.AddNewExplanation("F_{v,t,Rd} =", ToStr(fireShear, ConverterType.Force), ForceUnitStr, _checkResultDetailsResourceProvider.GetString("ShearResistanceFire"));

            fb.AddNewExplanation("M_{Ed} =", ToStr(ctx.PinBendingForce, ConverterType.Moment), MomentUnitStr, _explanationsResourceProvider.GetString("PinBendingForce"));
            fb.AddNewExplanation("M_{Rd} =", ToStr(epsBending, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistance"));
            fb.AddNewExplanation("M_{t,Rd} =", ToStr(fireBending, ConverterType.Moment), MomentUnitStr, _checkResultDetailsResourceProvider.GetString("BendingResistanceFire"));
            fb.GetExplanations();

            fb.NewBlankLine();

            return fb.GetFormulasBlock();
        }

        /// <inheritdoc />
        public override string GetFormulas(IBaseCheckResData results)
        {
            // The pattern test also fails for null, so both a null argument and any other result
            // type end in an ArgumentException naming the results parameter.
            if (results is not PinCheckResData ctx)
                throw new ArgumentException($"Expected {nameof(PinCheckResData)}", nameof(results));

            // One TexGenerator collects the blocks in a fixed sequence: resistance checks, then
            // utilizations, then the combined check, then any detailing message.
            TexGenerator tg = new TexGenerator();

            // Fire design uses the six fire builders and never the contact bearing block, whatever
            // the value of IsPinReplaceable.
            if (ctx.IsFireDesign)
            {
                tg.AddCalculationDescription(GetPinShearResistanceFireFormula(ctx));
                tg.AddCalculationDescription(GetPinBearingResistanceFireFormula(ctx));
                tg.AddCalculationDescription(GetPinBendingResistanceFireFormula(ctx));
                tg.AddCalculationDescription(GetMaxUnityCheckShearFire(ctx));
                tg.AddCalculationDescription(GetMaxUnityCheckBendingFire(ctx));
                tg.AddCalculationDescription(GetUnityCheckCombinedShearAndBendingFire(ctx));
            }
            else
            {
                tg.AddCalculationDescription(GetPinShearResistanceFormula(ctx));
                tg.AddCalculationDescription(GetPinBearingResistanceFormula(ctx));
                tg.AddCalculationDescription(GetPinBendingResistanceFormula(ctx));
                // For replaceable pins, contact bearing sits between the resistance blocks and the
                // utilization blocks; those utilization blocks also show serviceability terms for
                // such pins.
                if (ctx.IsPinReplaceable)
                {
                    tg.AddCalculationDescription(GetPinContactBearingFormulas(ctx));
                }
                tg.AddCalculationDescription(GetMaxUnityCheckShear(ctx));
                tg.AddCalculationDescription(GetMaxUnityCheckBending(ctx));
                tg.AddCalculationDescription(GetUnityCheckCombinedShearAndBending(ctx));
            }            
            
            // The detailing message is added in both design modes, but only when detailing failed
            // and DetailingChecksPin is set. A failed status with a null DetailingChecksPin adds
            // nothing.
            if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksPin != null)
            {
                // DetailingMessageFactory receives ctx, the inherited
                // InitializeDetailingCodeReference result and the explanations provider, and
                // returns a block for the same generator.
                tg.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), this._explanationsResourceProvider));
            }
            
            // The HTML collected by the generator is the whole report text returned to the caller.
            return tg.GetHtmlContent();
        }

        /// <summary>
        /// The shear adapting factor passes k_b,theta, gamma_M2 and gamma_M,fi, the factors named
        /// in the printed F_v,t,Rd relation.
        /// </summary>
        private double GetAdaptingFactorForFireShear(PinCheckResData ctx)
        {
            return FireDesignFormulaHelper.GetAdaptingFactorForFire(ctx.FactorKbTheta, ctx.GammaM2, ctx.GammaMfi);
        }

        /// <summary>
        /// Bearing passes gamma_M0 in place of the gamma_M2 used for shear.
        /// </summary>
        private double GetAdaptingFactorForFireBearing(PinCheckResData ctx)
        {
            return FireDesignFormulaHelper.GetAdaptingFactorForFire(ctx.FactorKbTheta, ctx.GammaM0, ctx.GammaMfi);
        }

        /// <summary>
        /// Bending passes the same inputs as the bearing factor, so both return the same value for
        /// the same data.
        /// </summary>
        private double GetAdaptingFactorForFireBending(PinCheckResData ctx)
        {
            return FireDesignFormulaHelper.GetAdaptingFactorForFire(ctx.FactorKbTheta, ctx.GammaM0, ctx.GammaMfi);
        }

    }
}
