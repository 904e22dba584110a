/*
 * Builds the Chinese-code bolt section of a connection report as HTML. GetFormulas casts the check
 * results to bolt data, and each private method fills its own FormulasBlock with a headed equation
 * and a "Where" list of explained symbols, then returns the rendered block text. The blocks go
 * into one TexGenerator in report order: an optional fire note, then tension, shear, bearing and
 * tension–shear interaction, then an optional detailing message. Warnings gathered by
 * GetFailingInfo are inserted ahead of all formulas only after every block has been added. Labels
 * come from the explanations provider by key, and numbers are formatted by the inherited ToStr
 * with unit strings.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Collections.Generic;
using ConModeler.ConModel.BaseItemRibPlate.Rib;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Formulas.CHN
{
	internal class BoltFormulasCHN : FormulasGenerator
	{
		/// <summary>
		/// Source of every localized header, label and symbol description, fetched by string key;
		/// set once in the constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsProvider;

		/// <summary>
		/// Used here only for the bolts-in-bending warning.
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksProvider;

		public BoltFormulasCHN(IExplanationsResourceProvider explanationsResourceProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			explanationsProvider = explanationsResourceProvider;
			connectionChecksProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// Rejects anything that is not BoltCheckResData with ArgumentException, null included,
		/// since the as cast yields null for both. The order of the AddCalculationDescription calls
		/// is the order the sections appear in the HTML.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			BoltCheckResData boltCheckResData = results as BoltCheckResData;
			if (boltCheckResData == null)
			{
				throw new ArgumentException("Expected BoltCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			if (boltCheckResData.FireDesign)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForBolts(boltCheckResData, this, explanationsProvider));
			}
			texGenerator.AddCalculationDescription(GetBoltTensileResistanceFormula(boltCheckResData));
			texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(boltCheckResData));
			texGenerator.AddCalculationDescription(GetBoltBearingResistanceFormula(boltCheckResData));
			texGenerator.AddCalculationDescription(GetInteractionTensionShearResistanceFormula(boltCheckResData));
			// The detailing message is added only when detailing failed and the bolt detailing
			// data exists; a failed status with null data adds nothing.
			if (!boltCheckResData.IsDetailingStatusOK && boltCheckResData.DetailingChecksBolt != null)
			{
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(boltCheckResData, InitializeDetailingCodeReference(), explanationsProvider));
			}
			// Runs after all blocks are added, so the failing info is placed before them rather
			// than appended after them.
			FormulasGenerator.InsertFailingInfoBeforeFormulas(GetFailingInfo(boltCheckResData), texGenerator);
			return texGenerator.GetHtmlContent();
		}

		private string GetBoltTensileResistanceFormula(BoltCheckResData ctx)
		{
			// The relation sign comes from the stored unity check, not from comparing the two
			// printed numbers. UnityCheckTension 0.8 shows resistance >= force, and 1.2 shows <. A
			// value of exactly 1.0 still counts as passing.
			string hTMLRel = ((ctx.UnityCheckTension <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("TensionCheck"), CodeReferences.CHN.BoltTension);
			formulasBlock.NewEquation("N^b_t = A_s \\cdot f^b_t =", ToStr(ctx.BoltTensionResistance), ForceUnitStr, hTMLRel, "N_t =", ToStr(ctx.BoltTensionForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("N_t =", ToStr(ctx.BoltTensionForce), ForceUnitStr, explanationsProvider.GetString("Nt"));
			formulasBlock.AddNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance), ForceUnitStr, explanationsProvider.GetString("Ntb"));
			// A_s is explained with a nested sub-list: the area formula, then d_e inside li/ul
			// wrappers, all appended after the AsBolt text. The trailing true argument is passed
			// only for composite explanations like this one.
			string newFormula = FormulasBlock.GetNewFormula("A_s = \\frac{\\pi \\space \\cdot \\space d_e^2}{4}", explanationsProvider.GetString("Where").ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("d_e =", ToStr(ctx.ConnectorEffDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsProvider.GetString("de"), null, " ");
			string text = explanationsProvider.GetString("AsBolt") + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation)));
			formulasBlock.AddNewExplanation("A_s =", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, text, true);
			formulasBlock.AddNewExplanation("f^b_t =", ToStr(ctx.fbt_CHN, ConverterType.Stress), StressUnitStr, explanationsProvider.GetString("ftb"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			// Same pattern as the tension block, driven by UnityCheckShear. The area here is the
			// gross area from the nominal diameter d, not the tensile area from d_e.
			string hTMLRel = ((ctx.UnityCheckShear <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("ShearCheck"), CodeReferences.CHN.BoltShear);
			formulasBlock.NewEquation("N^b_v = A_g \\cdot f^b_v =", ToStr(ctx.BoltShearResistance), ForceUnitStr, hTMLRel, "N_v =", ToStr(ctx.BoltShearForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("N_v =", ToStr(ctx.BoltShearForce), ForceUnitStr, explanationsProvider.GetString("Nv"));
			formulasBlock.AddNewExplanation("N^b_v =", ToStr(ctx.BoltShearResistance), ForceUnitStr, explanationsProvider.GetString("Nvb"));
			string newFormula = FormulasBlock.GetNewFormula("A_g = \\frac{\\pi \\space \\cdot \\space d^2}{4}", explanationsProvider.GetString("Where").ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsProvider.GetString("dNomBolt"), null, " ");
			string text = explanationsProvider.GetString("Ag") + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation)));
			formulasBlock.AddNewExplanation("A_g =", ToStr(ctx.ConnectorGrossArea, ConverterType.Area), AreaUnitStr, text, true);
			formulasBlock.AddNewExplanation("f^b_v =", ToStr(ctx.fbv_CHN, ConverterType.Stress), StressUnitStr, explanationsProvider.GetString("fvb"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private string GetBoltBearingResistanceFormula(BoltCheckResData ctx)
		{
			string hTMLRel = ((ctx.UnityCheckBearing <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("BearCheck"), CodeReferences.CHN.BoltBear);
			// The right side is labelled N_v but takes BoltBearingForce, a separate value from the
			// BoltShearForce shown in the shear and interaction blocks. The thickness t is
			// CriticalPlateThickness.
			formulasBlock.NewEquation("N^b_c = d \\cdot t \\cdot f^b_c =", ToStr(ctx.BoltBearingResistance), ForceUnitStr, hTMLRel, "N_v =", ToStr(ctx.BoltBearingForce), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("N_v =", ToStr(ctx.BoltBearingForce), ForceUnitStr, explanationsProvider.GetString("NvBearing"));
			formulasBlock.AddNewExplanation("N^b_c =", ToStr(ctx.BoltBearingResistance), ForceUnitStr, explanationsProvider.GetString("Nvc"));
			formulasBlock.AddNewExplanation("d =", ToStr(ctx.ConnectorDiameter, ConverterType.Thickness), ThicknessUnitStr, explanationsProvider.GetString("dNomBolt"));
			formulasBlock.AddNewExplanation("t =", ToStr(ctx.CriticalPlateThickness, ConverterType.Thickness), ThicknessUnitStr, explanationsProvider.GetString("PlateTh"));
			formulasBlock.AddNewExplanation("f^b_c =", ToStr(ctx.fbc_CHN, ConverterType.Stress), StressUnitStr, explanationsProvider.GetString("fcb"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private string GetInteractionTensionShearResistanceFormula(BoltCheckResData ctx)
		{
			// Unlike the resistance blocks, the ratio sits on the left, so the signs flip:
			// InteractionTensionShear 0.9 prints <= 1, and 1.1 prints > 1. The ratio is the stored
			// value, not recomputed from the four forces listed below.
			string hTMLRel = ((ctx.InteractionTensionShear <= 1.0) ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("InterCheck"), CodeReferences.CHN.BoltInterTensShear);
			// The null unit and null right-hand label leave the comparison as a bare ratio against
			// 1.
			formulasBlock.NewEquation("\\sqrt{ \\left(\\frac{N_v}{N^b_v}\\right)^2 + \\left(\\frac{N_t}{N^b_t}\\right)^2 }=", ToStr(ctx.InteractionTensionShear, ConverterType.InteractionRatio), null, hTMLRel, null, ToStr(1.0));
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("N_v =", ToStr(ctx.BoltShearForce), ForceUnitStr, explanationsProvider.GetString("Nv"));
			formulasBlock.AddNewExplanation("N_t =", ToStr(ctx.BoltTensionForce), ForceUnitStr, explanationsProvider.GetString("Nt"));
			formulasBlock.AddNewExplanation("N^b_v =", ToStr(ctx.BoltShearResistance), ForceUnitStr, explanationsProvider.GetString("Nvb"));
			formulasBlock.AddNewExplanation("N^b_t =", ToStr(ctx.BoltTensionResistance), ForceUnitStr, explanationsProvider.GetString("Ntb"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Returns an empty list unless the bolt is in bending, in which case it holds the single
		/// bending warning.
		/// </summary>
		private List<string> GetFailingInfo(BoltCheckResData ctx)
		{
			List<string> list = new List<string>();
			if (ctx.IsBoltInBending)
			{
				list.Add(CommonFormulas.GetWarningForBoltsInBending(connectionChecksProvider));
			}
			return list;
		}
	}
}
