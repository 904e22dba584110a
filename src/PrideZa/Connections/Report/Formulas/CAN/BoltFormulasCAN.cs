/*
 * Turns bolt check results into HTML report text. GetFormulas checks the result type and adds an
 * optional fire design note. It then adds five blocks in a fixed order: tension, shear, bearing,
 * tension–shear interaction and tear-out. A detailing message follows only when detailing failed.
 * Last, a list of warnings is handed to InsertFailingInfoBeforeFormulas. Each private builder
 * reads only the supplied BoltCheckResData and prints resistances and forces as given, so the
 * coefficients in the formula text are labels, not inputs to any calculation here.
 */
using System.Collections.Generic;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using System;
using PrideZa.ConnectionBasicTypes;
using ConModeler.ConnectionPlugIn;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.CAN
{
	/// <summary>
	/// Implementation of bolt formulas generator
	/// </summary>
	public class BoltFormulasCAN : FormulasGenerator
	{
		/// <summary>
		/// Supplies headers, the "Where" line and explanation labels by key for every formula
		/// block.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;
		/// <summary>
		/// Used only by GetFailingInfo to fetch the bolts-in-bending warning text.
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Initializes a new instance of the BoltFormulasCAN class
		/// </summary>
		public BoltFormulasCAN(
			IExplanationsResourceProvider explanationsResourceProvider,
			IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
		{
			// Resistance-versus-force wording: a unity check up to and including 1.0 prints T_r >=
			// T_f, and above 1.0 prints T_r < T_f.
			string rel = ctx.UnityCheckTension <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(
					this.explanationsResourceProvider.GetString("TensionCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsTensionCan));

			// The 0.75 factor is fixed text in the formula; the right-hand values come straight
			// from BoltTensionResistance and BoltTensionForce.
			fb.NewEquation(
				"T_r =" + ToStr(0.75, true) + "\\cdot \\phi_b \\cdot A_b \\cdot F_u =",
				ToStr(ctx.BoltTensionResistance, ConverterType.Force),
				ForceUnitStr,
				rel,
				"T_f =",
				ToStr(ctx.BoltTensionForce, ConverterType.Force),
				ForceUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			fb.AddNewExplanation("\\phi_b =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Factor), null, explanationsResourceProvider.GetString("phiB"));
			fb.AddNewExplanation("A_b =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), this.AreaUnitStr, explanationsResourceProvider.GetString("AbGross"));
			fb.AddNewExplanation("F_u =", ToStr(ctx.ConnectorFu, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("Fub"));
			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			string rel = ctx.UnityCheckShear <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(
					this.explanationsResourceProvider.GetString("ShearCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsShearCan));
			// When the shear plane passes through the thread, r_st is prefixed to the formula.
			// Otherwise the empty string leaves the formula as 0.6·φb·Ab·Fu.
			string shearPlaneThreadMainText = ctx.ShearPlaneThread ? "r_{st} \\cdot" : string.Empty;

			fb.NewEquation(
				"V_r = " + shearPlaneThreadMainText + ToStr(0.6, true) + "\\cdot \\phi_b \\cdot A_b \\cdot F_u =",
				ToStr(ctx.BoltShearResistance, ConverterType.Force),
				ForceUnitStr,
				rel,
				"V_f =",
				ToStr(ctx.BoltShearForce, ConverterType.Force),
				ForceUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// Keyed to the same ShearPlaneThread flag as the formula prefix, so r_st is explained
			// exactly when it appears in the equation.
			if (ctx.ShearPlaneThread)
			{
				fb.AddNewExplanation("r_{st} =", ToStr(0.7, true), null, explanationsResourceProvider.GetString("rSt"));
			}

			fb.AddNewExplanation("\\phi_b =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Factor), null, explanationsResourceProvider.GetString("phiB"));
			fb.AddNewExplanation("A_b =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), this.AreaUnitStr, explanationsResourceProvider.GetString("AbGross"));
			fb.AddNewExplanation("F_u =", ToStr(ctx.ConnectorFu, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("Fub"));
			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		private string GetBoltBearingResistanceFormula(BoltCheckResData ctx)
		{
			string rel = ctx.UnityCheckBearing <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(
					this.explanationsResourceProvider.GetString("BearCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsBearingCan));

			// A slotted hole in the decisive plate prints the coefficient 2.4, any other hole
			// prints 3.0. Only the text changes; BoltBearingResistance is shown as supplied.
			string bearingCoefStr = ctx.IsHoleInDecisivePlateSlotted ? ToStr(2.4, true) : ToStr(3.0, true);
			fb.NewEquation(
				"B_r = " + bearingCoefStr + "\\cdot \\phi_{br} \\cdot t \\cdot d \\cdot F_u =",
				ToStr(ctx.BoltBearingResistance, ConverterType.Force),
				ForceUnitStr,
				rel,
				"V_f =",
				ToStr(ctx.BoltBearingForce, ConverterType.Force),
				ForceUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			fb.AddNewExplanation("\\phi_{br} =", ToStr(ctx.PhiBearing, ConverterType.Factor), null, explanationsResourceProvider.GetString("phiBr"));
			// Plate thickness and bolt diameter both use the Thickness converter and unit, so they
			// print in the same length unit.
			fb.AddNewExplanation("t =", ToStr(ctx.CriticalPlateThickness, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("t"));
			fb.AddNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString("dBolt"));
			fb.AddNewExplanation("F_u =", ToStr(ctx.CriticalPlateTensileStrength, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("Fup_AM"));
			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			// Unlike the other checks this compares a ratio with 1, so the relation is <= for
			// values up to 1.0 and > above. For example, 0.8 prints "0.8 <= 1".
			string rel = ctx.InteractionTensionShear <= 1.0 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(
					this.explanationsResourceProvider.GetString("InterCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsInteractionCan));

			// The unit arguments are null because the interaction sum and the constant 1 are
			// dimensionless.
			fb.NewEquation(
				@"\left(\frac{V_f}{V_r}\right)^2 + \left(\frac{T_f}{T_r}\right)^2 =",
				ToStr(ctx.InteractionTensionShear, ConverterType.Factor),
				null,
				rel,
				null,
				ToStr(1.0, true),
				null);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			fb.AddNewExplanation("V_f =", ToStr(ctx.BoltShearForce, ConverterType.Force), this.ForceUnitStr, explanationsResourceProvider.GetString("BoltShearForceFactored"));
			fb.AddNewExplanation("V_r =", ToStr(ctx.BoltShearResistance, ConverterType.Force), this.ForceUnitStr, explanationsResourceProvider.GetString("BoltShearResFactored"));
			fb.AddNewExplanation("T_f =", ToStr(ctx.BoltTensionForce, ConverterType.Force), this.ForceUnitStr, explanationsResourceProvider.GetString("Tf"));
			fb.AddNewExplanation("T_r =", ToStr(ctx.BoltTensionResistance, ConverterType.Force), this.ForceUnitStr, explanationsResourceProvider.GetString("Tr"));
			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		private string GetTearOutResistanceFormula(BoltCheckResData ctx)
		{
			string rel = ctx.UnityCheckTearOut <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(
					this.explanationsResourceProvider.GetString("TearOutCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsTearOutCan));

			// The 4.6e8 threshold on the critical plate yield strength picks the material term.
			// Values at or below it print (Fy + Fu)/2 and higher values print Fy alone. For
			// example, 3.5e8 gives the averaged form.
			string yieldStrengthOfMaterial = ctx.CriticalPlateYieldStrengthTearOut <= 4.6e8 ? @"\frac{F_y + F_u}{2}" : "F_y";

			fb.NewEquation(
				"T_r = \\phi_u \\cdot" + ToStr(0.6, true) + "\\cdot A_{gv} \\cdot" + yieldStrengthOfMaterial + "=",
				ToStr(ctx.TearOutResistance, ConverterType.Force),
				ForceUnitStr,
				rel,
				"V_f =",
				ToStr(ctx.TearOutForce, ConverterType.Force),
				ForceUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			fb.AddNewExplanation("\\phi_u =", ToStr(ctx.PhiU, ConverterType.Factor), null, explanationsResourceProvider.GetString("phiU"));

			// The nested A_gv definition is built as separate fragments, and the "Where" label is
			// lowercased because it sits mid-sentence inside the A_gv explanation.
			string whereForAgvFormula = FormulasBlock.GetNewFormula("A_{gv} = 2 \\cdot l \\cdot t", explanationsResourceProvider.GetString("Where").ToLower());
			string lTxt   = FormulasBlock.GetNewExplanation("l =", ToStr(ctx.TearOutDistance, ConverterType.Length), this.LengthUnitStr, explanationsResourceProvider.GetString("HoleD"));
			string thicknessTxt = FormulasBlock.GetNewExplanation("t =", ToStr(ctx.CriticalPlateThicknessTearOut, ConverterType.Thickness), this.ThicknessUnitStr, explanationsResourceProvider.GetString("t"));
			// Layout is header text, then a list holding the A_gv formula followed by an item with
			// an inner list of l and t.
			string aGvExplanationValue = explanationsResourceProvider.GetString("AgvHeader") + FormulasBlock.UlWrapper(whereForAgvFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(lTxt + thicknessTxt)));

			// The trailing true is passed only for this pre-built nested explanation, as with the
			// f_{p,max} entry in the concrete block report.
			fb.AddNewExplanation("A_{gv} =", ToStr(ctx.ShearAreaTearOut, ConverterType.Area), this.AreaUnitStr, aGvExplanationValue, true);
			fb.AddNewExplanation("F_y =", ToStr(ctx.CriticalPlateYieldStrengthTearOut, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("Fyp"));
			// Uses the same threshold test as the formula, so F_u is explained only when the
			// averaged form that contains it was printed.
			if (ctx.CriticalPlateYieldStrengthTearOut <= 4.6e8)
			{
				fb.AddNewExplanation("F_u =", ToStr(ctx.CriticalPlateTensileStrengthTearOut, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("Fup_AM"));
			}

			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetFormulas(IBaseCheckResData results)
		{
			if (!(results is BoltCheckResData ctx))
			{
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));
			}

			TexGenerator texGenerator = new TexGenerator();
			// The fire design note is added first, before any check block, and only for fire
			// design results.
			if (ctx.FireDesign)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(ctx, this, explanationsResourceProvider));
			}

			// The order of these calls is the order of the sections in the report.
			texGenerator.AddCalculationDescription(GetBoltTensileResistanceFormula(ctx));
			texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(ctx));
			texGenerator.AddCalculationDescription(GetBoltBearingResistanceFormula(ctx));
			texGenerator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(ctx));
			texGenerator.AddCalculationDescription(GetTearOutResistanceFormula(ctx));

			// Requires both a failed detailing status and a non-null DetailingChecksBolt, so a
			// failed status without detail data adds no message.
			if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksBolt != null)
			{
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}

			// Called after all sections have been added, with a list that may be empty.
			InsertFailingInfoBeforeFormulas(GetFailingInfo(ctx), texGenerator);
			return texGenerator.GetHtmlContent();
		}

		/// <summary>
		/// Returns an empty list unless the bolt is in bending, in which case it holds the single
		/// bending warning.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			List<string> failingInfo = new List<string>();
			if (ctx.IsBoltInBending)
			{
				failingInfo.Add(CommonFormulas.GetWarningForBoltsInBending(connectionChecksResourceProvider));
			}

			return failingInfo;
		}
	}
}
