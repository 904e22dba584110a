/*
 * Builds the Chinese-code report section for concrete block compressive resistance as HTML.
 * GetFormulas casts the results to concrete block data and adds exactly one block, choosing the
 * reinforced-pad or the plain-pad variant by the ReinforcedConcretePad flag. Both variants share
 * the header text and the nested β_l explanation. They differ in the resistance formula and in
 * which strength and area values they print.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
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
	internal class ConcreteBlockFormulasCHN : FormulasGenerator
	{
		/// <summary>
		/// Supplies localized headers and symbol descriptions by key.
		/// </summary>
		private IExplanationsResourceProvider explanationsProvider;

		public ConcreteBlockFormulasCHN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			explanationsProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Throws ArgumentException for null or any other result type.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			ConcreteBlockCheckResData concreteBlockCheckResData = results as ConcreteBlockCheckResData;
			if (concreteBlockCheckResData == null)
			{
				throw new ArgumentException("Expected ConcreteBlockCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			texGenerator.AddCalculationDescription(concreteBlockCheckResData.ReinforcedConcretePad ? GetConcreteBlockCompressiveResistanceFormula_ReinforcedConcretePad(concreteBlockCheckResData) : GetConcreteBlockCompressiveResistanceFormula_PlainConcretePad(concreteBlockCheckResData));
			return texGenerator.GetHtmlContent();
		}

		private string GetConcreteBlockCompressiveResistanceFormula_ReinforcedConcretePad(ConcreteBlockCheckResData ctx)
		{
			// Passing means capacity >= applied force, so UnityCheckStress 0.7 prints >= and 1.3
			// prints <.
			string hTMLRel = ((ctx.UnityCheckStress <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.CHN.CrtBlockCompResReinforcedPad);
			// The header is already in the block when the zero-stress note is returned, so the
			// note carries the reinforced-pad header and code reference. No equation or
			// explanations are written in that case.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(formulasBlock, explanationsProvider);
			}
			// The factor 1.35 is a literal formatted through ToStr into the formula text, so it
			// gets the same number formatting as the values. The printed F_c is the stored
			// CrtBearingStrength, and F_l is Nsd.
			formulasBlock.NewEquation("F_c =" + ToStr(1.35) + "\\cdot \\beta_c \\cdot \\beta_l \\cdot f_c \\cdot A_{ln} =", ToStr(ctx.CrtBearingStrength), ForceUnitStr, hTMLRel, "F_l =", ToStr(ctx.Nsd), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("\\beta_c =", ToStr(ctx.BetaC_CHN), null, explanationsProvider.GetString("BetaC_CHN"));
			// β_l is explained with its square-root definition and nested items for A_b (Aeff2)
			// and A_l (Aeff). The printed β_l is the stored BetaL_CHN, not recomputed from these
			// two areas.
			string newFormula = FormulasBlock.GetNewFormula("\\beta_l = \\sqrt{\\frac{A_b}{A_l}}", explanationsProvider.GetString("Where").ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("A_b =", ToStr(ctx.Aeff2, ConverterType.Area), AreaUnitStr, explanationsProvider.GetString("Ab_CHN"), null, " ");
			string newExplanation2 = FormulasBlock.GetNewExplanation("A_l =", ToStr(ctx.Aeff, ConverterType.Area), AreaUnitStr, explanationsProvider.GetString("Al_CHN"), null, " ");
			string text = explanationsProvider.GetString("BetaL_CHN") + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation + newExplanation2)));
			formulasBlock.AddNewExplanation("\\beta_l =", ToStr(ctx.BetaL_CHN), null, text, true);
			formulasBlock.AddNewExplanation("f_c =", ToStr(ctx.Fck, ConverterType.Stress), StressUnitStr, explanationsProvider.GetString("fc_CHN"));
			// The reinforced variant uses the net area AeffNet and Fck; the plain variant below
			// uses neither.
			formulasBlock.AddNewExplanation("A_{ln} =", ToStr(ctx.AeffNet, ConverterType.Area), AreaUnitStr, explanationsProvider.GetString("Aln_CHN"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private string GetConcreteBlockCompressiveResistanceFormula_PlainConcretePad(ConcreteBlockCheckResData ctx)
		{
			string hTMLRel = ((ctx.UnityCheckStress <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<"));
			FormulasBlock formulasBlock = new FormulasBlock();
			// The plain pad uses its own code reference. The zero-stress early exit below behaves
			// the same as in the reinforced variant.
			formulasBlock.NewHeader(explanationsProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.CHN.CrtBlockCompResPlainPad);
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(formulasBlock, explanationsProvider);
			}
			// Here ω replaces the 1.35·β_c pair, and A_l appears in the formula itself, though A_l
			// is only listed inside the β_l explanation.
			formulasBlock.NewEquation("F_c = \\omega \\cdot \\beta_l \\cdot f_{cc} \\cdot A_l =", ToStr(ctx.CrtBearingStrength), ForceUnitStr, hTMLRel, "F_l =", ToStr(ctx.Nsd), ForceUnitStr);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			formulasBlock.AddNewExplanation("\\omega =", ToStr(ctx.OmegaFactor), null, explanationsProvider.GetString("OmegaFactorCrtPadCHN"));
			string newFormula = FormulasBlock.GetNewFormula("\\beta_l = \\sqrt{\\frac{A_b}{A_l}}", explanationsProvider.GetString("Where").ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("A_b =", ToStr(ctx.Aeff2, ConverterType.Area), AreaUnitStr, explanationsProvider.GetString("Ab_CHN"), null, " ");
			string newExplanation2 = FormulasBlock.GetNewExplanation("A_l =", ToStr(ctx.Aeff, ConverterType.Area), AreaUnitStr, explanationsProvider.GetString("Al_CHN"), null, " ");
			string text = explanationsProvider.GetString("BetaL_CHN") + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation + newExplanation2)));
			formulasBlock.AddNewExplanation("\\beta_l =", ToStr(ctx.BetaL_CHN), null, text, true);
			// The plain pad prints FckExt as f_cc instead of Fck.
			formulasBlock.AddNewExplanation("f_{cc} =", ToStr(ctx.FckExt, ConverterType.Stress), StressUnitStr, explanationsProvider.GetString("fcc_CHN"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}
	}
}
