/*
 * Turns one bolt's stored check results into report blocks for the ASD bolt checks: tension,
 * shear, bearing, and combined tension and shear interaction. Each public method takes a
 * BoltCheckResData and an IFormulaStringUtil and builds a fresh FormulasBlock. It writes a
 * localized header with a code reference, LaTeX equations setting resistance against force, a
 * localized "Where" line and symbol explanations, then returns the block's string. Nothing is
 * recomputed: the printed values and the relation symbol come from values already stored in the
 * context. When FireDesign is set, the k_{b,θ} factor appears in the formulas and gets its own
 * explanation line.
 */
using CI;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using System;

namespace PrideZa.Connections.Report.Formulas.AISC;

/// <summary>
/// Generator of bolt formulas according to US code ASD
/// </summary>
public class BoltFormulasASD : IBoltFormulasGeneratorAISC
{
	/// <summary>
	/// Supplies the localized titles, the "Where" label and most of the symbol explanations.
	/// </summary>
	private IExplanationsResourceProvider m_explanationsResourceProvider;

	/// <summary>
	/// Used here only for the fire-design k_{b,θ} explanation text.
	/// </summary>
	private ICheckResultDetailsResourceProvider m_checkResultDetailsResourceProvider;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="explanationsResourceProvider"></param>
	/// <param name="checkResultDetailsResourceProvider"></param>
	public BoltFormulasASD(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
	{
		// The providers are stored as given, with no null check, and are only read afterwards. A
		// null provider surfaces at the first GetString call in any formula method.
		m_explanationsResourceProvider = explanationsResourceProvider;
		m_checkResultDetailsResourceProvider = checkResultDetailsResourceProvider;
	}

	/// <inheritdoc/>
	public string GetBoltTensileResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
	{
		// The relation comes from the stored unity check, not from comparing the two printed
		// numbers. A unity of 0.8 (force 40 against resistance 50) prints "≥" between resistance
		// and F_t, and 1.05 prints "<". Exactly 1.0 still takes the passing branch.
		string hTMLRel = ((ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(m_explanationsResourceProvider.GetString("TensionCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bolt_ASD_Tension));
		if (ctx.FireDesign)
		{
			// The fire variant only adds k_{b,θ} to the symbolic text. The printed resistance is
			// BoltTensionResistance as stored, and nothing is multiplied here.
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\space \\cdot \\space A_b}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
		}
		else
		{
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nt} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
		}
		formulasBlock.NewPlainHtml(m_explanationsResourceProvider.GetString("Where"));
		// F_nt is rounded for display, and the string util appends a code reference to its
		// explanation text.
		formulasBlock.AddNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.TYPE_ROUNDED), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel((ReferenceSteel)54)));
		formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.TYPE_STEEL_SECTION), S.AreaUnitStr, m_explanationsResourceProvider.GetString("AbGross"));
		formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.TYPE_SAFETY_FACTORS), null, m_explanationsResourceProvider.GetString("OmegaTS"));
		if (ctx.FireDesign)
		{
			formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.TYPE_SAFETY_FACTORS), null, m_checkResultDetailsResourceProvider.GetString("kbTheta"));
		}
		// Every method calls this after its last AddNewExplanation and before the trailing blank
		// line and GetFormulasBlock.
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine(1);
		return formulasBlock.GetFormulasBlock();
	}

	/// <inheritdoc/>
	public string GetBoltShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
	{
		// Same relation rule as the tension check, read from UnityCheckShear.
		string hTMLRel = ((ctx.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(m_explanationsResourceProvider.GetString("ShearCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.TableJ3_2Footnote2));
		// A factor below 1.0 adds r to the formula, with an explanation of how r follows from
		// filler thickness. At 1.0 or above, the plain F_nv·A_b/Ω form is shown.
		if (ctx.ShearReductionFactor < 1.0)
		{
			if (ctx.FireDesign)
			{
				formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b \\space \\cdot \\space r}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			}
			else
			{
				formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b \\space \\cdot \\space r}{\\Omega} =", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			}
			formulasBlock.NewPlainHtml(m_explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel((ReferenceSteel)53)));
			formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.TYPE_STEEL_SECTION), S.AreaUnitStr, m_explanationsResourceProvider.GetString("AbGross"));
			if (ctx.FireDesign)
			{
				// In this branch k_{b,θ} is listed before r and Ω, while the unreduced branch
				// lists it after Ω.
				formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.TYPE_SAFETY_FACTORS), null, m_checkResultDetailsResourceProvider.GetString("kbTheta"));
			}
			// This default text is kept for every unit system other than SK and Spec2, SI
			// included.
			string newFormula = FormulasBlock.GetNewFormula("r = NO UNIT");
			// The unit system comes from the shared application setting, not from S. An unparsable
			// name falls back to SI, which keeps the default text.
			if (!Enum.TryParse<CI.Units.EUnitSystem>(SyneLin.WsBase.Properties.SharedAppSettings.Default.DefaultUnitSystem, out CI.Units.EUnitSystem unitSystem))
			{
				unitSystem = CI.Units.EUnitSystem.SI;
			}
			// Only the displayed formula depends on the unit system. The printed r is
			// ctx.ShearReductionFactor either way. For SK with t_f = 10, the text gives 1 −
			// 0.0154·4 = 0.938, which is above the 0.85 floor.
			if (unitSystem == CI.Units.EUnitSystem.SK)
			{
				newFormula = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.0154 \\cdot (t_f - 6) )");
			}
			if (unitSystem == CI.Units.EUnitSystem.Spec2)
			{
				// Spec2 example: t_f = 0.5 gives 1 − 0.4·0.25 = 0.9. t_f = 0.75 gives 0.8, so the
				// 0.85 floor applies.
				newFormula = FormulasBlock.GetNewFormula("r = \\text{max}( 0.85, 1 - 0.4 \\cdot (t_f - 0.25) )");
			}
			string fillerThicknessExplanation = FormulasBlock.GetNewExplanation("t_{f}=", S.ToStr(ctx.FillerPlatesPackTh, ConverterType.Thickness), S.ThicknessUnitStr, m_explanationsResourceProvider.GetString("FillersThickness"));
			// Builds the r explanation from three parts: the code-referenced text, then the r
			// formula, then a nested list holding the filler thickness line, wrapped in ul/li
			// HTML.
			string reductionFactorExplanation = S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("FillersReductionFactor"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC_359_Section2_6A4c)) + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fillerThicknessExplanation)));
			// The flag marks this explanation as already carrying its code reference, since it was
			// built with GetExplanationSupplementedByCodeReference just above.
			formulasBlock.AddNewExplanation("r =", S.ToStr(ctx.ShearReductionFactor, ConverterType.TYPE_SAFETY_FACTORS), null, reductionFactorExplanation, explanationSupplemetedByCodeReference: true);
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.TYPE_SAFETY_FACTORS), null, m_explanationsResourceProvider.GetString("OmegaTS"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
		}
		else
		{
			// No filler reduction applies here, so the layout matches the branch above without r.
			if (ctx.FireDesign)
			{
				formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b}{\\Omega} \\space \\cdot \\space k_{b,\\theta}=", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			}
			else
			{
				formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F_{nv} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(ctx.BoltShearResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			}
			formulasBlock.NewPlainHtml(m_explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel((ReferenceSteel)53)));
			formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.TYPE_STEEL_SECTION), S.AreaUnitStr, m_explanationsResourceProvider.GetString("AbGross"));
			formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShear, ConverterType.TYPE_SAFETY_FACTORS), null, m_explanationsResourceProvider.GetString("OmegaTS"));
			if (ctx.FireDesign)
			{
				formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.TYPE_SAFETY_FACTORS), null, m_checkResultDetailsResourceProvider.GetString("kbTheta"));
			}
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
		}
		return formulasBlock.GetFormulasBlock();
	}

	/// <inheritdoc/>
	public string GetBoltBearingResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
	{
		// Same relation rule again, read from UnityCheckBearing.
		string hTMLRel = ((ctx.UnityCheckBearing <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
		// Bolt-in-bending adds a second code reference, joined to the first with a comma.
		string codeReference = (ctx.IsBoltInBending ? (S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bearing_strength_Rn_) + ", " + S.CodeReferenceProvider.GetSteel(ReferenceSteel.BearingStrengthInBendingWhenLoadedInCommonDirection)) : S.CodeReferenceProvider.GetSteel(ReferenceSteel.Bearing_strength_Rn_));
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(m_explanationsResourceProvider.GetString("BearCheck"), codeReference);
		// For a bolt in bending, the limit is the yield-based term on projected area instead of
		// d·t·F_u.
		string bearingLimitTerm = (ctx.IsBoltInBending ? " \\cdot F_y \\cdot A_{pb}" : " \\cdot d \\cdot t \\cdot F_u ");
		if (ctx.FireDesign)
		{
			// The first equation is symbolic only, with the tear-out and bearing coefficients
			// formatted from the context and no units. The next equation prints the numbers.
			formulasBlock.NewEquation("R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.TYPE_SAFETY_FACTORS) + " \\cdot l_c \\cdot t \\cdot F_u \\cdot k_{b,\\theta}", null, null, FormulasBlock.GetHTMLRel("<="), S.ToStr(ctx.BearingCoeff, ConverterType.TYPE_SAFETY_FACTORS) + bearingLimitTerm + " \\cdot k_{b,\\theta}");
		}
		else
		{
			formulasBlock.NewEquation("R_n = " + S.ToStr(ctx.TearOutCoeff, ConverterType.TYPE_SAFETY_FACTORS) + " \\cdot l_c \\cdot t \\cdot F_u ", null, null, FormulasBlock.GetHTMLRel("<="), S.ToStr(ctx.BearingCoeff, ConverterType.TYPE_SAFETY_FACTORS) + bearingLimitTerm);
		}
		// Sets the stored BoltBearingResistance against BearingForce, which is labelled V.
		formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = ", S.ToStr(ctx.BoltBearingResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "V =", S.ToStr(ctx.BearingForce, ConverterType.Force), S.ForceUnitStr);
		formulasBlock.NewPlainHtml(m_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("l_c =", S.ToStr(ctx.BearingCriticalDist, ConverterType.TYPE_CONNECTORS), S.LengthUnitStr, m_explanationsResourceProvider.GetString("TearoutDistAISC"));
		formulasBlock.AddNewExplanation("t =", S.ToStr(ctx.BearingPlateThickness, ConverterType.Thickness), S.ThicknessUnitStr, m_explanationsResourceProvider.GetString("TearoutPlateThickness"));
		formulasBlock.AddNewExplanation("d =", S.ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), S.ThicknessUnitStr, m_explanationsResourceProvider.GetString("dBolt"));
		formulasBlock.AddNewExplanation("F_u =", S.ToStr(ctx.BearingPlateFu, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("FuPlate"));
		if (ctx.IsBoltInBending)
		{
			// A_pb is computed here only for display, as d·t. For example, d = 20 and t = 10 give
			// 200 in area units.
			double projectedArea = ctx.ConnectorDiameter * ctx.BearingPlateThickness;
			formulasBlock.AddNewExplanation("F_y =", S.ToStr(ctx.BearingPlateFy, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("SpecifiedMinimumYieldStress"));
			formulasBlock.AddNewExplanation("A_{pb} = d \\cdot t = ", S.ToStr(projectedArea, ConverterType.TYPE_STEEL_SECTION), S.AreaUnitStr, m_explanationsResourceProvider.GetString("ProjectedAreaInBearing"));
		}
		// Bearing uses its own OmegaBearing rather than the tension and shear Ω.
		formulasBlock.AddNewExplanation("\\Omega =", S.ToStr(ctx.OmegaBearing, ConverterType.TYPE_SAFETY_FACTORS), null, m_explanationsResourceProvider.GetString("OmegaB"));
		if (ctx.FireDesign)
		{
			formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.TYPE_SAFETY_FACTORS), null, m_checkResultDetailsResourceProvider.GetString("kbTheta"));
		}
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine(1);
		return formulasBlock.GetFormulasBlock();
	}

	/// <inheritdoc/>
	public string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx, IFormulaStringUtil S)
	{
		FormulasBlock formulasBlock = new FormulasBlock();
		// A zero interaction value is treated as having no interaction result. The else branch
		// then prints a message chosen from InteractionCheckOutcome instead of equations.
		if (!ctx.InteractionTensionShear.IsZero())
		{
			// Here the relation uses the interaction ratio itself: 0.9 prints ≥ and 1.1 prints <.
			string hTMLRel = ((ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			formulasBlock.NewHeader(m_explanationsResourceProvider.GetString("InterCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.TableJ3_3));
			// Sets the reduced ResidualTensileResistance, not BoltTensionResistance, against the
			// same tension force F_t.
			formulasBlock.NewEquation("\\frac{R_n}{\\Omega} = \\frac{F'_{nt} \\space \\cdot \\space A_b}{\\Omega} =", S.ToStr(ctx.ResidualTensileResistance, ConverterType.Force), S.ForceUnitStr, hTMLRel, "F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
			formulasBlock.NewPlainHtml(m_explanationsResourceProvider.GetString("Where"));
			// The fire variant applies k_{b,θ} to F_nt and F_nv in every term. The lowercased
			// "Where" label is passed to GetNewFormula together with the formula.
			string fntModFormula = (ctx.FireDesign ? FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} \\cdot k_{b,\\theta} - \\frac{f_{rv} \\space \\cdot \\space \\Omega \\space \\cdot \\space F_{nt} \\cdot k_{b,\\theta}}{F_{nv} \\cdot k_{b,\\theta}} \\le F_{nt} \\cdot k_{b,\\theta}", m_explanationsResourceProvider.GetString("Where").ToLower()) : FormulasBlock.GetNewFormula("F'_{nt} = " + S.ToStr(1.3, true) + " \\cdot F_{nt} - \\frac{f_{rv} \\space \\cdot \\space \\Omega \\space \\cdot \\space F_{nt}}{F_{nv}} \\le F_{nt}", m_explanationsResourceProvider.GetString("Where").ToLower()));
			string fntExplanation;
			// F_nt is shown either as a table value with its code reference or as 0.75·F_ub. The
			// printed number is ctx.Fnt in both cases.
			if (ctx.IsFntTableValue)
			{
				fntExplanation = FormulasBlock.GetNewExplanation("F_{nt} =", S.ToStr(ctx.Fnt, ConverterType.TYPE_ROUNDED), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("Fnt_AISC"), S.CodeReferenceProvider.GetSteel((ReferenceSteel)54)));
			}
			else
			{
				fntExplanation = FormulasBlock.GetNewExplanation("F_{nt} = " + S.ToStr(0.75, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnt, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("FntCustom"));
			}
			string fnvExplanation;
			// There are three cases: a table value, 0.45·F_ub when the thread lies in the shear
			// plane, or otherwise 0.563·F_ub. Both computed cases use the FnvCustomThread text,
			// and the printed number is always ctx.Fnv.
			if (ctx.IsFnvTableValue)
			{
				fnvExplanation = FormulasBlock.GetNewExplanation("F_{nv} =", S.ToStr(ctx.Fnv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, S.GetExplanationSupplementedByCodeReference(m_explanationsResourceProvider.GetString("Fnv"), S.CodeReferenceProvider.GetSteel((ReferenceSteel)53)));
			}
			else if (ctx.ShearPlaneThread)
			{
				fnvExplanation = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.45, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("FnvCustomThread"));
			}
			else
			{
				fnvExplanation = FormulasBlock.GetNewExplanation("F_{nv} = " + S.ToStr(0.563, true) + "\\cdot F_{ub}", S.ToStr(ctx.Fnv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("FnvCustomThread"));
			}
			string frvExplanation = FormulasBlock.GetNewExplanation("f_{rv} =", S.ToStr(ctx.Frv, ConverterType.TYPE_ROUNDED), S.StressUnitStr, m_explanationsResourceProvider.GetString("frv"));
			// The interaction uses the combined OmegaTensileShearCombined rather than
			// OmegaTensileShear.
			string omegaExplanation = FormulasBlock.GetNewExplanation("\\Omega =", S.ToStr(ctx.OmegaTensileShearCombined, ConverterType.TYPE_SAFETY_FACTORS), null, m_explanationsResourceProvider.GetString("OmegaCombo"));
			// These four sub-explanations are nested under the F'_{nt} formula. As a result, the
			// block's top-level list holds only F'_{nt}, A_b and, for fire design, k_{b,θ}.
			string fntModExplanation = m_explanationsResourceProvider.GetString("FntMod") + FormulasBlock.UlWrapper(fntModFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fntExplanation + fnvExplanation + frvExplanation + omegaExplanation)));
			// The printed value is TensileStressInInteraction. The flag is set because the text
			// already includes nested references.
			formulasBlock.AddNewExplanation("F'_{nt} =", S.ToStr(ctx.TensileStressInInteraction, ConverterType.TYPE_ROUNDED), S.StressUnitStr, fntModExplanation, explanationSupplemetedByCodeReference: true);
			formulasBlock.AddNewExplanation("A_b =", S.ToStr(ctx.ConnectorGrossArea, ConverterType.TYPE_STEEL_SECTION), S.AreaUnitStr, m_explanationsResourceProvider.GetString("AbGross"));
			if (ctx.FireDesign)
			{
				formulasBlock.AddNewExplanation("k_{b,\\theta} =", S.ToStr(ctx.kbTheta, ConverterType.TYPE_SAFETY_FACTORS), null, m_checkResultDetailsResourceProvider.GetString("kbTheta"));
			}
		}
		else
		{
			// With no interaction result, the header uses a different code reference from the
			// evaluated case.
			formulasBlock.NewHeader(m_explanationsResourceProvider.GetString("InterCheck"), S.CodeReferenceProvider.GetSteel(ReferenceSteel.AISC360_16_Ch13));
			// The message text comes from the shared AISC helper, selected by
			// InteractionCheckOutcome.
			formulasBlock.NewPlainHtml(BoltFormulasAISC.GetInteractionTensionShearMessage(ctx.InteractionCheckOutcome, m_explanationsResourceProvider), true);
			// This branch adds its own blank line and then the common trailing one below, so it
			// ends with two.
			formulasBlock.NewBlankLine(1);
		}
		// Runs for both branches, so the closing order matches the other methods.
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine(1);
		return formulasBlock.GetFormulasBlock();
	}
}
