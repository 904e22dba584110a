/*
 * Builds the HTML report sections that present bolt and weld check results as typeset formulas
 * with their computed values filled in. Each public GetFormulas casts the generic result to the
 * type it expects, throws ArgumentException on a mismatch, and returns the HTML from a
 * TexGenerator that collects one or more formula blocks. Each block is built in a FormulasBlock in
 * the same order: a header with a code reference, the main equation comparing a value with its
 * limit, a "Where" line, explanation entries, then GetExplanations and GetFormulasBlock. Every
 * label is fetched from the injected explanations resource provider, and numbers are formatted by
 * the inherited ToStr and unit strings.
 */
using ConModeler.ConnectionPlugIn;
using System;
using System.Linq;

namespace PrideZa.Connections.Report.Formulas.HK
{
	/// <summary>
	/// Renders the preloaded-bolt checks as a slip (shear) resistance block followed by a
	/// tension–shear interaction block, both read from one BoltCheckResData.
	/// </summary>
	public class PreBoltFormulasHK : PrideZa.Connections.PresentationLogic.Formulas.FormulasGenerator
	{
		/// <summary>
		/// The provider is kept for every label lookup, so a null provider throws a
		/// NullReferenceException at the first GetString call rather than here.
		/// </summary>
		public PreBoltFormulasHK(PrideZa.Connections.Report.Providers.IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Shows the slip resistance P_SL with the resistance on the left and the bolt shear force
		/// on the right. Because the resistance comes first, a passing check (UnityCheckShear at or
		/// below 1.0) prints "&gt;=", for example 0.8 gives P_SL &gt;= F_s, and a failing one
		/// prints "&lt;". The printed P_SL value is taken from the result and is not recomputed
		/// from K_s, mu and P_0.
		/// </summary>
		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			string sHTMLRel = (ctx.UnityCheckShear <= 1.0) ? PrideZa.ReportTools.FormulasBlock.GetHTMLRel(">=") : PrideZa.ReportTools.FormulasBlock.GetHTMLRel("<");
			PrideZa.ReportTools.FormulasBlock formulasBlock = new PrideZa.ReportTools.FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("ShearCheck"), PrideZa.SteelCommon.Translations.CodeReferences.HK.PreBoltShear);
			formulasBlock.NewEquation("P_{SL} = " + ToStr(0.9, true) + "\\cdot K_s \\cdot \\mu \\cdot P_0 =", ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, sHTMLRel, "F_s =", ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("K_s =", ToStr(ctx.PreBoltHoleFactor), null, explanationsResourceProvider.GetString("HoleCoeff"));
			formulasBlock.AddNewExplanation("\\mu =", ToStr(ctx.SlipResistanceCoeff), null, explanationsResourceProvider.GetString("SlipFactorConParts"));
			formulasBlock.AddNewExplanation("P_0 =", ToStr(ctx.BoltPreloadedForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, explanationsResourceProvider.GetString("ProofLoad_HK"));
			// Explanations are flushed only after all AddNewExplanation calls, so the K_s, mu and
			// P_0 entries land together under the "Where" line.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Shows the interaction sum F_s/P_SL + F_tot/(0.9·P_0) against the limit 1.0. The relation
		/// follows InteractionTensionShear: 1.0 or less prints "&lt;=", and a value such as 1.02
		/// prints "&gt;". The total on the left is the stored result and is not summed from the
		/// listed terms.
		/// </summary>
		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			string sHTMLRel = (ctx.InteractionTensionShear <= 1.0) ? PrideZa.ReportTools.FormulasBlock.GetHTMLRel("<=") : PrideZa.ReportTools.FormulasBlock.GetHTMLRel(">");
			PrideZa.ReportTools.FormulasBlock formulasBlock = new PrideZa.ReportTools.FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("InterCheck"), PrideZa.SteelCommon.Translations.CodeReferences.HK.PreBoltInterTensShear);
			formulasBlock.NewEquation("\\dfrac{F_s}{P_{SL}} + \\dfrac{F_{tot}}{" + ToStr(0.9, true) + "\\cdot P_0} =", ToStr(ctx.InteractionTensionShear), null, sHTMLRel, null, ToStr(1.0, true));
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("F_s =", ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, explanationsResourceProvider.GetString("ShearForceBolt"));
			formulasBlock.AddNewExplanation("P_{SL} =", ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, explanationsResourceProvider.GetString("SlipResPreBolt"));
			formulasBlock.AddNewExplanation("F_{tot} =", ToStr(ctx.BoltTensionForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, explanationsResourceProvider.GetString("Ftot_HK"));
			formulasBlock.AddNewExplanation("P_0 =", ToStr(ctx.BoltPreloadedForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX3), ForceUnitStr, explanationsResourceProvider.GetString("SpecMinProofLoad_HK"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private PrideZa.Connections.Report.Providers.IExplanationsResourceProvider explanationsResourceProvider = default(PrideZa.Connections.Report.Providers.IExplanationsResourceProvider);

		/// <summary>
		/// Adds the shear block before the interaction block, because the interaction formula
		/// refers to the P_SL defined in the first block.
		/// </summary>
		public override string GetFormulas(PrideZa.ConnectionBasicTypes.IBaseCheckResData results)
		{
			BoltCheckResData boltCheckResData = results as BoltCheckResData;
			if (boltCheckResData == null)
			{
				throw new ArgumentException("Expected BoltCheckResData", "results");
			}
			PrideZa.ReportTools.TexGenerator texGenerator = new PrideZa.ReportTools.TexGenerator();
			texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(boltCheckResData));
			texGenerator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(boltCheckResData));
			// A detailing message needs both a failed detailing status and non-null bolt detailing
			// checks; a failed status with null checks produces no message.
			if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksBolt != null)
			{
				texGenerator.AddCalculationDescription(PrideZa.Connections.Report.FormulaHelpers.DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}
			return texGenerator.GetHtmlContent();
		}
	}
	/// <summary>
	/// Renders the weld part of the report: a note for butt welds, or a fillet weld resistance
	/// block in either the simplified or the directional form, plus optional fire and detailing
	/// notes.
	/// </summary>
	public class WeldFormulasHK : PrideZa.Connections.PresentationLogic.Formulas.FormulasGenerator
	{
		private PrideZa.Connections.Report.Providers.IExplanationsResourceProvider explanationsResourceProvider;

		public WeldFormulasHK(PrideZa.Connections.Report.Providers.IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Simplified form: compares the resultant weld stress f_w with the design strength p_w,
		/// with both values taken from the result (Fn and Rnd). Nested HTML lists carry the
		/// sub-formulas for f_w and p_w inside their explanation entries.
		/// </summary>
		private string GetWeldResistanceFormula_SimplifiedMethod(ConModeler.ConnectionPlugIn.WeldCheckResData ctx)
		{
			string sHTMLRel = (ctx.UnityCheckWeld <= 1.0) ? PrideZa.ReportTools.FormulasBlock.GetHTMLRel("<=") : PrideZa.ReportTools.FormulasBlock.GetHTMLRel(">");
			PrideZa.ReportTools.FormulasBlock formulasBlock = new PrideZa.ReportTools.FormulasBlock();

			CI.Connections.Data.Detailing.DetailingChecksWeld checksNonconformities = ctx.ChecksNonconformities;
			// Results?.Any yields a nullable bool, so a null Results gives null, and the "== true"
			// comparison turns that into false. The note then appears only when at least one
			// detailing check has the fasteners-yield-strength type.
			if (checksNonconformities != null && checksNonconformities.Results?.Any((CI.Connections.Data.Detailing.IDetailingCheck x) => x.DetailingCheckType == CI.Connections.Data.Detailing.DetailingCheckType.FastenersYieldStrengthShallBeGreaterThanMemberStrength) == true)
			{
				formulasBlock.NewPlainHtml(PrideZa.SteelCommon.Translations.CodeReferences.HK.WeldElectrodeStrengthShallBeGreaterThanParentMaterialStrength, false, default(PrideZa.ReportTools.EquationPart));
				formulasBlock.NewBlankLine();
			}

			formulasBlock.NewHeader(explanationsResourceProvider.GetString("WeldCheck"), PrideZa.SteelCommon.Translations.CodeReferences.HK.WeldRes);
			formulasBlock.NewEquation("f_w =", ToStr(ctx.Fn, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, sHTMLRel, "p_w =", ToStr(ctx.Rnd, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr);
			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			// The f_w entry is a composite: its description text, then a list holding the
			// root-sum-square formula and, nested inside, one entry for each of the three stress
			// components. It is passed with display and TeX mode enabled so the markup is rendered
			// as it stands.
			string newFormula = PrideZa.ReportTools.FormulasBlock.GetNewFormula("f_w = \\sqrt{\\sigma_\\perp^2 + \\tau_\\perp^2 + \\tau_\\parallel^2}", this.explanationsResourceProvider.GetString("Where").ToLower());
			string newExplanation = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("\\sigma_\\perp =", ToStr(ctx.SigmaPerpendicular, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, explanationsResourceProvider.GetString("weldSigma"));
			string newExplanation2 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("\\tau_\\perp =", ToStr(ctx.Tauy, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, explanationsResourceProvider.GetString("weldTauy"));
			string newExplanation3 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("\\tau_\\parallel =", ToStr(ctx.Taux, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, explanationsResourceProvider.GetString("weldTaux"));
			string tmpVar = this.explanationsResourceProvider.GetString("fw_HK") + PrideZa.ReportTools.FormulasBlock.UlWrapper(newFormula + PrideZa.ReportTools.FormulasBlock.LiWrapper(PrideZa.ReportTools.FormulasBlock.UlWrapper(newExplanation + newExplanation2 + newExplanation3)));
			formulasBlock.AddNewExplanation("f_w =", ToStr(ctx.Fn, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, tmpVar, display: true, useTeXMode: true);
			// A table-based design strength is explained only by a reference to the design
			// strength tables. Otherwise the formula depends on IsEcenWeldMaterialAndElectrode.
			// For example, with U_e = 420 and U_s = 410, the first form gives min(210, 225.5) =
			// 210 and the second gives 0.38·410 = 155.8. The printed p_w is still Rnd either way.
			if (ctx.IsWeldDesignStrengthTableValue)
			{
				formulasBlock.AddNewExplanation("p_w =", ToStr(ctx.Rnd, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, string.Format(this.explanationsResourceProvider.GetString("SigmaW_HKG") + PrideZa.SteelCommon.Translations.CodeReferences.HK.WeldsResDesignStrengthTbls));
			}
			else
			{
				string newFormula2 = PrideZa.ReportTools.FormulasBlock.GetNewFormula(ctx.IsEcenWeldMaterialAndElectrode ? ("p_w = \\text{min} \\{" + ToStr(0.5, true) + "\\cdot U_e," + ToStr(0.55, true) + "\\cdot U_s \\}") : ("p_w =" + ToStr(0.38, true) + "\\cdot \\text{min} \\{ U_e, U_s \\}"), explanationsResourceProvider.GetString("Where").ToLower());
				string newExplanation4 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("U_e =", ToStr(ctx.Ue, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, explanationsResourceProvider.GetString("MinTensStrengthElectrode"));
				string newExplanation5 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("U_s =", ToStr(ctx.Us, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, explanationsResourceProvider.GetString("MinTensStrength"));
				string tmpVar2 = explanationsResourceProvider.GetString("DesignStressFilletWeld") + PrideZa.ReportTools.FormulasBlock.UlWrapper(newFormula2 + PrideZa.ReportTools.FormulasBlock.LiWrapper(PrideZa.ReportTools.FormulasBlock.UlWrapper(newExplanation4 + newExplanation5)));
				formulasBlock.AddNewExplanation("p_w =", ToStr(ctx.Rnd, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, tmpVar2, display: true, useTeXMode: true);
			}
			// Stress entries are added after p_w and before GetExplanations so they appear in the
			// same explanation list.
			PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.AddStresses(formulasBlock, ctx, this);
			formulasBlock.GetExplanations();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Directional form: prints (F_L/P_L)^2 + (F_T/P_T)^2 against 1.0. Here Fn holds that ratio
		/// sum rather than a stress, so it is formatted without a unit. Forces and resistances are
		/// per unit length with two decimals, and the relation symbol again follows UnityCheckWeld.
		/// </summary>
		private string GetWeldResistanceFormula_DirectionalMethod(ConModeler.ConnectionPlugIn.WeldCheckResData ctx)
		{
			string sHTMLRel = (ctx.UnityCheckWeld <= 1.0) ? PrideZa.ReportTools.FormulasBlock.GetHTMLRel("<=") : PrideZa.ReportTools.FormulasBlock.GetHTMLRel(">");
			PrideZa.ReportTools.FormulasBlock formulasBlock = new PrideZa.ReportTools.FormulasBlock();
			formulasBlock.NewHeader(this.explanationsResourceProvider.GetString("WeldCheck"), PrideZa.SteelCommon.Translations.CodeReferences.HK.WeldRes);
			formulasBlock.NewEquation("\\left( \\dfrac{F_L}{P_L} \\right)^2 + \\left( \\dfrac{F_T}{P_T} \\right)^2 =", ToStr(ctx.Fn), null, sHTMLRel, null, ToStr(1.0, false));
			formulasBlock.NewPlainHtml(this.explanationsResourceProvider.GetString("Where"));
			formulasBlock.AddNewExplanation("F_L =", ToStr(ctx.WeldLongitudinalForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX2), ForcePerLengthUnitStr, this.explanationsResourceProvider.GetString("WeldFL_HK"));
			formulasBlock.AddNewExplanation("F_T =", ToStr(ctx.WeldTransversalForce, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX2), ForcePerLengthUnitStr, this.explanationsResourceProvider.GetString("WeldFT_HK"));
			formulasBlock.AddNewExplanation("P_L = a \\cdot p_w =", ToStr(ctx.WeldLongitudinalResistance, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX2), ForcePerLengthUnitStr, this.explanationsResourceProvider.GetString("WeldPL_HK"));
			formulasBlock.AddNewExplanation("a =", ToStr(ctx.Thickness, default(SyneLin.Connections.Data.ConverterType)), ThicknessUnitStr, this.explanationsResourceProvider.GetString("Th"));
			// This builds the same p_w sub-formula as the non-table branch of the simplified form,
			// so a change to the p_w text must be made in both methods.
			string newFormula = PrideZa.ReportTools.FormulasBlock.GetNewFormula(ctx.IsEcenWeldMaterialAndElectrode ? ("p_w = \\text{min} \\{" + ToStr(0.5, true) + "\\cdot U_e," + ToStr(0.55, true) + "\\cdot U_s \\}") : ("p_w =" + ToStr(0.38, true) + "\\cdot \\text{min} \\{ U_e, U_s \\}"), this.explanationsResourceProvider.GetString("Where").ToLower());
			string newExplanation = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("U_e =", ToStr(ctx.Ue, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, this.explanationsResourceProvider.GetString("MinTensStrengthElectrode"));
			string newExplanation2 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("U_s =", ToStr(ctx.Us, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, this.explanationsResourceProvider.GetString("MinTensStrength"));
			string tmpVar = this.explanationsResourceProvider.GetString("DesignStressFilletWeld") + PrideZa.ReportTools.FormulasBlock.UlWrapper(newFormula + PrideZa.ReportTools.FormulasBlock.LiWrapper(PrideZa.ReportTools.FormulasBlock.UlWrapper(newExplanation + newExplanation2)));
			formulasBlock.AddNewExplanation("p_w =", ToStr(ctx.Rnd, (SyneLin.Connections.Data.ConverterType)8), StressUnitStr, tmpVar, display: true, useTeXMode: true);
			formulasBlock.AddNewExplanation("P_T = K \\cdot P_L =", ToStr(ctx.WeldTransversalResistance, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX2), ForcePerLengthUnitStr, this.explanationsResourceProvider.GetString("ShearForceWeld"));
			// Shows the transverse factor K = 1.25·sqrt(1.5/(1+cos²θ)). For example, θ = 90° gives
			// cos² = 0 and K ≈ 1.531, while θ = 0° gives sqrt(0.75) and K ≈ 1.083. The printed K
			// is WeldCoeffK_HK from the result, and θ is shown with four decimals.
			string newFormula2 = PrideZa.ReportTools.FormulasBlock.GetNewFormula("K = " + ToStr(1.25, true) + "\\cdot \\sqrt{ \\dfrac{" + ToStr(1.5, true) + "}{1 + \\cos^2{\\theta}} } =", this.explanationsResourceProvider.GetString("Where").ToLower());
			string newExplanation3 = PrideZa.ReportTools.FormulasBlock.GetNewExplanation("\\theta =", ToStr(ctx.WeldTheta_HK, SyneLin.Connections.Data.ConverterType.POSITIVE_FIX4), AngleUnitStr, this.explanationsResourceProvider.GetString("WeldTheta_HK"));
			string tmpVar2 = this.explanationsResourceProvider.GetString("Coeff") + PrideZa.ReportTools.FormulasBlock.UlWrapper(newFormula2 + PrideZa.ReportTools.FormulasBlock.LiWrapper(PrideZa.ReportTools.FormulasBlock.UlWrapper(newExplanation3)));
			formulasBlock.AddNewExplanation("K =", ToStr(ctx.WeldCoeffK_HK), null, tmpVar2, display: true, useTeXMode: true);
			formulasBlock.GetExplanations();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// The order of the tests matters. A butt weld that may fail returns only its note, even
		/// when IsButtWeld is also set, and any butt weld returns before the fire note, the
		/// resistance block and the detailing message are added.
		/// </summary>
		public override string GetFormulas(PrideZa.ConnectionBasicTypes.IBaseCheckResData results)
		{
			if (!(results is WeldCheckResData weldCheckResData))
			{
				throw new ArgumentException("Expected WeldCheckResData", "results");
			}
			PrideZa.ReportTools.TexGenerator texGenerator = new PrideZa.ReportTools.TexGenerator();
			if (weldCheckResData.IsButtWeldThatMayFail)
			{
				texGenerator.AddCalculationDescription(PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.GetButtWeldThatMayFailFormulaInfo(this.explanationsResourceProvider));
				return texGenerator.GetHtmlContent();
			}
			if (weldCheckResData.IsButtWeld)
			{
				texGenerator.AddCalculationDescription(PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.GetButtWeldFormulaInfo(this.explanationsResourceProvider));
				return texGenerator.GetHtmlContent();
			}
			// The fire design note is added before the resistance block so that it heads the
			// fillet weld output.
			if (weldCheckResData.FireDesign)
			{
				texGenerator.AddCalculationDescription(PrideZa.Connections.Report.FormulaHelpers.CommonFormulas.GetFireDesignNoteForWelds(weldCheckResData, this, this.explanationsResourceProvider));
			}
			// Only WeldCheckMethodHK.Simplified selects the simplified form; every other value
			// falls through to the directional form.
			texGenerator.AddCalculationDescription((weldCheckResData.WeldCheckMethodHK == PrideZa.ConnectionBasicTypes.Data.WeldCheckMethodHK.Simplified) ? GetWeldResistanceFormula_SimplifiedMethod(weldCheckResData) : GetWeldResistanceFormula_DirectionalMethod(weldCheckResData));
			// As for bolts, a detailing message needs both a failed detailing status and non-null
			// weld detailing checks.
			if (!weldCheckResData.IsDetailingStatusOK && weldCheckResData.DetailingChecksWeld != null)
			{
				texGenerator.AddCalculationDescription(PrideZa.Connections.Report.FormulaHelpers.DetailingMessageFactory.GenerateDetailingMessage(weldCheckResData, InitializeDetailingCodeReference(), explanationsResourceProvider));
			}
			return texGenerator.GetHtmlContent();
		}
	}
}
