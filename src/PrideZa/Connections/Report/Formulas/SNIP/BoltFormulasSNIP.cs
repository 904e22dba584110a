/*
 * Renders the SNIP bolt checks as one HTML report fragment. GetFormulas checks the result type,
 * then appends to a single TexGenerator, in fixed order: an optional fire-design note, the tension
 * and shear blocks, the bearing block or the bearing detailing failures, the tension–shear
 * interaction block and an optional detailing message. Each block is a FormulasBlock built from
 * values already held in BoltCheckResData. Nothing is recalculated here; the code only picks the
 * comparison sign and formats numbers through unit converters. The warning list from
 * GetFailingInfo is handed over last, just before the HTML is read out.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.Detailing;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideZa.Connections.Report.Formulas.SNIP
{
	internal class BoltFormulasSNIP : FormulasGenerator
	{
		/// <summary>
		/// Explanations provider from the constructor; it supplies the headers, the "Where" lines
		/// and all symbol explanations.
		/// </summary>
		private IExplanationsResourceProvider xf;

		/// <summary>
		/// Connection-checks provider from the constructor; it is used only to fetch the
		/// bolts-in-bending warning in GetFailingInfo.
		/// </summary>
		private IConnectionChecksResourceProvider xg;

		public BoltFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			this.xf = explanationsResourceProvider;
			this.xg = connectionChecksResourceProvider;
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			// Null and results of other check types both fail this cast and raise the
			// ArgumentException.
			BoltCheckResData boltCheckResData = results as BoltCheckResData;
			if (boltCheckResData == null)
			{
				throw new ArgumentException("Expected BoltCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			// The fire-design note is added first, so it comes before every check in the generated
			// content.
			if (boltCheckResData.FireDesign)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(boltCheckResData, this, this.xf));
			}
			texGenerator.AddCalculationDescription(this.GetBoltTensileResistanceFormula(boltCheckResData));
			texGenerator.AddCalculationDescription(this.GetBoltShearResistanceFormula(boltCheckResData));
			// Bearing is shown as a formula when there are no SNIP bearing detailing results or
			// when all of them pass. Otherwise the resistance formula is replaced by the list of
			// failed spacing and distance limits.
			if (boltCheckResData.BearingDetailingErrorsSNIP == null || boltCheckResData.BearingDetailingErrorsSNIP.AreAllDetailingChecksSatisfying())
			{
				texGenerator.AddCalculationDescription(this.GetBoltBearingResistanceFormula(boltCheckResData));
			}
			else
			{
				texGenerator.AddCalculationDescription(this.GetBoltBearingErrorMessages(boltCheckResData));
			}
			texGenerator.AddCalculationDescription(this.GetInteractionTensionShearResistanceFormula(boltCheckResData));
			// The detailing message needs both a failed detailing status and a non-null
			// DetailingChecksBolt; either condition alone adds nothing.
			if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksBolt != null)
			{
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, base.InitializeDetailingCodeReference(), this.xf));
			}
			// Called after all descriptions are in the generator. The list is empty when the bolt
			// is not in bending.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(this.GetFailingInfo(boltCheckResData), texGenerator);
			return texGenerator.GetHtmlContent();
		}

		private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
		{
			// Uses ≥ when the tension unity check is at most 1.0, including exactly 1.0, because
			// the resistance is written first and the force second.
			string hTMLRel = (ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xf.GetString("TensionCheck"), CodeReferences.SNIP.BoltTension);
			// The printed resistance is ctx.BoltTensionResistance as stored; the symbols in the
			// formula text are only explained below, not multiplied here.
			formulasBlock.NewEquation("N_{bt} = R_{bt} \\cdot A_{bn} \\cdot \\gamma_c =", this.ToStr(ctx.BoltTensionResistance, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, hTMLRel, "N_t =", this.ToStr(ctx.BoltTensionForce, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr);
			formulasBlock.NewPlainHtml(this.xf.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("R_{bt} =", this.ToStr(ctx.Rbt_SNIP, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xf.GetString("Rbt"), false, true, false);
			formulasBlock.AddNewExplanation("A_{bn} =", this.ToStr(ctx.ConnectorTensileArea, SyneLin.Connections.Data.ConverterType.Type_04_AreaBasicUnits), this.AreaUnitStr, this.xf.GetString("Abn"), false, true, false);
			// The same PhiBoltTensionShear value is shown as γ_c in the tension, shear and bearing
			// blocks.
			formulasBlock.AddNewExplanation("\\gamma_c =", this.ToStr(ctx.PhiBoltTensionShear, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("GammaC"), false, true, false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			string hTMLRel = (ctx.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xf.GetString("ShearCheck"), CodeReferences.SNIP.BoltShear);
			// Shear resistance uses the gross area A_b, where tension uses the tensile area A_bn,
			// and it adds γ_b from GammaB_ShearSNIP.
			formulasBlock.NewEquation("N_{bs} = R_{bs} \\cdot A_b \\cdot \\gamma_b \\cdot \\gamma_c =", this.ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, hTMLRel, "N_s =", this.ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr);
			formulasBlock.NewPlainHtml(this.xf.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("R_{bs} =", this.ToStr(ctx.Rbs_SNIP, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xf.GetString("Rbs"), false, true, false);
			formulasBlock.AddNewExplanation("A_b =", this.ToStr(ctx.ConnectorGrossArea, SyneLin.Connections.Data.ConverterType.Type_04_AreaBasicUnits), this.AreaUnitStr, this.xf.GetString("AbGross"), false, true, false);
			formulasBlock.AddNewExplanation("\\gamma_b =", this.ToStr(ctx.GammaB_ShearSNIP, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("GammaB"), false, true, false);
			formulasBlock.AddNewExplanation("\\gamma_c =", this.ToStr(ctx.PhiBoltTensionShear, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("GammaC"), false, true, false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltBearingResistanceFormula(BoltCheckResData ctx)
		{
			string hTMLRel = (ctx.UnityCheckBearing <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xf.GetString("BearCheck"), CodeReferences.SNIP.BoltBear);
			// Bearing resistance uses the bolt diameter and the critical plate thickness t; its
			// γ_b comes from GammaB_BearingSNIP, not from the shear factor.
			formulasBlock.NewEquation("N_{bp} = R_{bp} \\cdot d_b \\cdot t \\cdot \\gamma_b \\cdot \\gamma_c =", this.ToStr(ctx.BoltBearingResistance, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, hTMLRel, "N_s =", this.ToStr(ctx.BoltBearingForce, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr);
			formulasBlock.NewPlainHtml(this.xf.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("R_{bp} =", this.ToStr(ctx.Rbp_SNIP, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xf.GetString("Rbp"), false, true, false);
			formulasBlock.AddNewExplanation("d_b =", this.ToStr(ctx.ConnectorDiameter, SyneLin.Connections.Data.ConverterType.Type_00_ThicknessBasicUnits), this.ThicknessUnitStr, this.xf.GetString("dBolt"), false, true, false);
			formulasBlock.AddNewExplanation("t =", this.ToStr(ctx.CriticalPlateThickness, SyneLin.Connections.Data.ConverterType.Type_00_ThicknessBasicUnits), this.ThicknessUnitStr, this.xf.GetString("TearoutPlateThickness"), false, true, false);
			formulasBlock.AddNewExplanation("\\gamma_b =", this.ToStr(ctx.GammaB_BearingSNIP, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("GammaB"), false, true, false);
			formulasBlock.AddNewExplanation("\\gamma_c =", this.ToStr(ctx.PhiBoltTensionShear, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("GammaC"), false, true, false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Lists each failed SNIP bearing detailing result as its own block; the shared header and
		/// the failure note are emitted only once, before the first item. The method is only
		/// reached when BearingDetailingErrorsSNIP is non-null, so it is used here without a null
		/// check. With an empty Results list the method returns an empty string, without even a
		/// header.
		/// </summary>
		private string GetBoltBearingErrorMessages(BoltCheckResData ctx)
		{
			StringBuilder stringBuilder = new StringBuilder();
			bool isFirst = true;
			foreach (CI.Connections.Data.Detailing.IDetailingCheck item in ctx.BearingDetailingErrorsSNIP.Results)
			{
				FormulasBlock formulasBlock = new FormulasBlock();
				if (isFirst)
				{
					formulasBlock.NewHeader(this.xf.GetString("BearCheck"), CodeReferences.SNIP.BoltBear);
					formulasBlock.NewPlainHtml(this.xf.GetString("BearingCheckFailedMsg"), true, EquationPart.Second, "span");
					isFirst = false;
				}
				formulasBlock.NewPlainHtml(this.xf.GetString("Plate") + ": " + item.TargetElementName, true, EquationPart.Second, "span");
				// Opposite-spacing failures use the symbol s and the spacing text; every other
				// detailing type is shown as an edge distance a.
				string distanceSymbol = (item.DetailingCheckType == DetailingCheckType.BoltBearingOppositeSpacing) ? "s" : "a";
				string distanceExplanation = (item.DetailingCheckType == DetailingCheckType.BoltBearingOppositeSpacing) ? this.xf.GetString("bearingSpacing") : this.xf.GetString("bearingDist");
				// The relation is always < because each listed item is a failure. ConstraintValue
				// is the actual distance-to-diameter ratio and MessageParams[2] is the limit
				// ratio.
				formulasBlock.NewEquation("\\frac{" + distanceSymbol + "}{d} = ", this.ToStr(item.ConstraintValue, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, FormulasBlock.GetHTMLRel("<"), "r_{limit} =", this.ToStr(item.MessageParams[2], SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null);
				formulasBlock.NewPlainHtml(this.xf.GetString("Where"), false, EquationPart.Second, "span");
				// MessageParams is read by position (index 0 the distance, 1 the bolt diameter, 2
				// the ratio limit), so each result must carry at least three parameters.
				formulasBlock.AddNewExplanation(distanceSymbol + " =", this.ToStr(item.MessageParams[0], SyneLin.Connections.Data.ConverterType.Type_01_LengthBasicUnits), this.LengthUnitStr, distanceExplanation, false, true, false);
				formulasBlock.AddNewExplanation("d =", this.ToStr(item.MessageParams[1], SyneLin.Connections.Data.ConverterType.Type_00_ThicknessBasicUnits), this.ThicknessUnitStr, this.xf.GetString("bearingDiam"), false, true, false);
				formulasBlock.AddNewExplanation("r_{limit} =", this.ToStr(item.MessageParams[2], SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xf.GetString("ratioLimit"), false, true, false);
				formulasBlock.NewBlankLine(1);
				formulasBlock.GetExplanations();
				// An extra blank line follows the block whose item equals the first result; e.g.
				// with three distinct results, only the first block gets it.
				if (item.Equals(ctx.BearingDetailingErrorsSNIP.Results[0]))
				{
					formulasBlock.NewBlankLine(1);
				}
				stringBuilder.Append(formulasBlock.GetFormulasBlock());
			}
			return stringBuilder.ToString();
		}

		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			// This block compares a ratio against 1, so the sign is ≤ when InteractionTensionShear
			// is at most 1.0 and > otherwise. This reverses the wording used in the resistance
			// blocks.
			string hTMLRel = (ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xf.GetString("InterCheck"), CodeReferences.SNIP.BoltInterTensShear);
			// Worked example: N_t/N_bt = 0.6 and N_s/N_bs = 0.8 give √(0.36 + 0.64) = 1.0, which
			// is still shown with ≤. The displayed value itself is ctx.InteractionTensionShear.
			formulasBlock.NewEquation("\\sqrt{ \\left(\\frac{N_t}{N_{bt}}\\right)^2 + \\left(\\frac{N_s}{N_{bs}}\\right)^2 }=", this.ToStr(ctx.InteractionTensionShear, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, hTMLRel, null, this.ToStr(1.0, true), null);
			formulasBlock.NewPlainHtml(this.xf.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("N_t =", this.ToStr(ctx.BoltTensionForce, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.xf.GetString("Nt"), false, true, false);
			formulasBlock.AddNewExplanation("N_{bt} =", this.ToStr(ctx.BoltTensionResistance, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.xf.GetString("Nbt"), false, true, false);
			formulasBlock.AddNewExplanation("N_s =", this.ToStr(ctx.BoltShearForce, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.xf.GetString("Ns"), false, true, false);
			formulasBlock.AddNewExplanation("N_{bs} =", this.ToStr(ctx.BoltShearResistance, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.xf.GetString("Nbs"), false, true, false);
			formulasBlock.NewBlankLine(1);
			formulasBlock.GetExplanations();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Collects the warnings passed to the generator alongside the formulas. The only entry is
		/// the bolts-in-bending warning, added when IsBoltInBending is set, so the list is empty
		/// otherwise.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			List<string> list = new List<string>();
			if (ctx.IsBoltInBending)
			{
				list.Add(CommonFormulas.GetWarningForBoltsInBending(this.xg));
			}
			return list;
		}
	}
}
