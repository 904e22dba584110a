/*
 * Builds the report section for weld checks under SNIP. GetFormulas casts the check result to
 * WeldCheckResData. Butt welds get only a shared info text from CommonFormulas and return early.
 * Otherwise an optional fire-design note comes first, then the weld-metal check, then the
 * base-metal check, then a detailing message if detailing failed. Both check methods build the
 * same layout: a unity-check equation compared with 1, then N, a beta factor, k_f, a nested l_we
 * derivation, a nested design strength, and gamma_c. The weld-metal check also appends stress rows
 * through CommonFormulas.AddStresses.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System.Linq;
using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Formulas.SNIP
{
	/// <summary>
	/// WeldFormulasSNIP
	/// </summary>
	internal class WeldFormulasSNIP : FormulasGenerator
	{
		/// <summary>
		/// Source of the localized labels, shared by all three methods and assigned only in the
		/// constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="explanationsResourceProvider">Explanations resource provider</param>
		public WeldFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <inheritdoc />
		public override string GetFormulas(IBaseCheckResData results)
		{
			// Any other result type, or null, gives null here and leads to an ArgumentException.
			var formulaCtx = results as WeldCheckResData;
			if (formulaCtx is null)
			{
				throw new ArgumentException("Expected WeldCheckResData", nameof(results));
			}

			var texGenerator = new TexGenerator();

			// The may-fail flag is tested before the plain butt-weld flag, so a weld marked with
			// both shows the may-fail text. Either branch skips the resistance formulas, the fire
			// note and the detailing message.
			if (formulaCtx.IsButtWeldThatMayFail)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(explanationsResourceProvider));
				return texGenerator.GetHtmlContent();
			}
			if (formulaCtx.IsButtWeld)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(explanationsResourceProvider));
				return texGenerator.GetHtmlContent();
			}

			// The fire-design note goes ahead of both checks; this generator is passed along so
			// the shared helper can use it.
			if(formulaCtx.FireDesign)
			{
				texGenerator.AddCalculationDescription(CommonFormulas.GetFireDesignNoteForWelds(formulaCtx, this, explanationsResourceProvider));
			}

			// Report order is fixed: weld metal first, then base metal.
			texGenerator.AddCalculationDescription(GetWeldResistanceFormula(formulaCtx));
			texGenerator.AddCalculationDescription(GetBaseMetalResistanceFormula(formulaCtx));

			// The detailing message is added only when detailing failed and weld detailing data
			// exists.
			if (!formulaCtx.IsDetailingStatusOK && formulaCtx.DetailingChecksWeld != null)
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(formulaCtx, InitializeDetailingCodeReference(), explanationsResourceProvider));

			return texGenerator.GetHtmlContent();
		}

		private string GetWeldResistanceFormula(WeldCheckResData ctx)
		{
			// Unity 1.0 or less prints "<=" and anything above prints ">", with ToStr(1d, true) on
			// the right. For example, 0.92 reads "0.92 <= 1" and 1.2 reads "1.2 > 1".
			string rel = ctx.UnityCheckWeld <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var block = new FormulasBlock();
			block.NewHeader(explanationsResourceProvider.GetString(Connections.Report.Keys.WeldCheck), CodeReferences.SNIP.WeldRes);
			// The equation shows only the ratio's value; the terms in it are listed as
			// explanations below in the same order.
			block.NewEquation(@"\frac{N}{\beta_f  \space \cdot  \space k_f  \space \cdot l_{we}  \space \cdot R_{wf}  \space \cdot \space \gamma_c} =", ToStr(ctx.UnityCheckWeld, ConverterType.Unitless), null, rel, null, ToStr(1d, true), null);


			block.NewPlainHtml(explanationsResourceProvider.GetString(nameof(Keys.Where)), false, EquationPart.SubHeader);
			block.AddNewExplanation(@"N =", ToStr(ctx.Fn, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Nweld_SNIP), false, true, false);
			block.AddNewExplanation(@"\beta_f =", ToStr(ctx.BetaF_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.BetaF_SNIP), false, true, false);
			block.AddNewExplanation(@"k_f =", ToStr(ctx.LegSize, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString(nameof(Keys.weldLegSize)), false, true);

			// The l_we row nests its formula with l_w, l and l_e. For example, l 200 mm, l_w 190
			// mm and l_e 100 mm give l_we = 190/200·100 = 95 mm. Every shown value is read from
			// ctx; nothing is computed here.
			string lweMainExpl = FormulasBlock.GetNewFormula(@"l_{we} = \frac{l_w}{l} \cdot l_e", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
			string lwExpl = FormulasBlock.GetNewExplanation(@"l_w = l - 10 \text{ mm} =", ToStr(ctx.LengthReduced, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLw_SNIP), null);
			string lExpl = FormulasBlock.GetNewExplanation(@"l =", ToStr(ctx.Length, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldL_SNIP), null);
			string leExpl = FormulasBlock.GetNewExplanation(@"l_e =", ToStr(ctx.LengthElem, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLe_SNIP), null);
			string lweExpl = explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLwe_SNIP) + FormulasBlock.UlWrapper(lweMainExpl +FormulasBlock.LiWrapper(FormulasBlock.UlWrapper( lwExpl + lExpl + leExpl)));
			block.AddNewExplanation(@"l_{we} =", ToStr(ctx.LengthElemReduced, ConverterType.Length), LengthUnitStr, lweExpl, true, true, false);

			// The 0.55 coefficient exists only in the formula text; the displayed R_wf comes from
			// ctx.Rwf_SNIP. For example, R_wun 410 MPa and gamma_wm 1.25 give 0.55·410/1.25 =
			// 180.4 MPa.
			string rwfMainExpl = FormulasBlock.GetNewFormula(@"R_{wf} =" + ToStr(0.55, true) + @" \cdot \frac{R_{wun}}{\gamma_{wm}}", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
			string fuwExpl = FormulasBlock.GetNewExplanation(@"R_{wun} =", ToStr(ctx.Fuw, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Rwun_SNIP), null);
			string gammamExpl = FormulasBlock.GetNewExplanation(@"\gamma_{wm} =", ToStr(ctx.GammaWm_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.GammaWm_SNIP), null);
			string rwfExpl = explanationsResourceProvider.GetString(Connections.Report.Keys.Rwf_SNIP) + FormulasBlock.UlWrapper(rwfMainExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(fuwExpl + gammamExpl)));
			block.AddNewExplanation(@"R_{wf} =", ToStr(ctx.Rwf_SNIP, ConverterType.Stress), StressUnitStr, rwfExpl, true, true, false);

			block.AddNewExplanation(@"\gamma_c =", ToStr(ctx.GammaC, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.GammaC), false, true, false);

			// Stress rows are added after gamma_c and before GetExplanations, so they appear last
			// in the list. The base-metal check has no such rows.
			CommonFormulas.AddStresses(block, ctx, this);

			block.GetExplanations();

			return block.GetFormulasBlock();
		}

		/// <summary>
		/// Mirrors GetWeldResistanceFormula but uses beta_z, R_wz and the base-metal ultimate
		/// strength, with no stress rows.
		/// </summary>
		private string GetBaseMetalResistanceFormula(WeldCheckResData ctx)
		{
			// The same relation rule as the weld-metal check, applied to UnityCheckBaseMetal.
			string rel = ctx.UnityCheckBaseMetal <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");
			var block = new FormulasBlock();
			block.NewHeader(explanationsResourceProvider.GetString(Connections.Report.Keys.BaseMetalCheck), CodeReferences.SNIP.WeldBaseMetal);
			block.NewEquation(@"\frac{N}{\beta_z \space \cdot \space k_f \cdot \space l_{we} \cdot \space R_{wz} \cdot \space \gamma_c} =", ToStr(ctx.UnityCheckBaseMetal, ConverterType.Unitless), null, rel, null, ToStr(1d, true), null);
			
			block.NewPlainHtml(explanationsResourceProvider.GetString(nameof(Keys.Where)), false, EquationPart.SubHeader);
			
			block.AddNewExplanation(@"N =", ToStr(ctx.Fn, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Nweld_SNIP), false, true, false);
			block.AddNewExplanation(@"\beta_z =", ToStr(ctx.BetaZ_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.BetaZ_SNIP), false, true, false);
			block.AddNewExplanation(@"k_f =", ToStr(ctx.LegSize, ConverterType.Thickness), ThicknessUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.weldLegSize), false, true);

			// Same l_we derivation as in the weld-metal check, from the same ctx fields, so both
			// blocks show identical l_we values.
			string lweMainExpl = FormulasBlock.GetNewFormula(@"l_{we} = \frac{l_w}{l} \cdot l_e", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
			string lwExpl = FormulasBlock.GetNewExplanation(@"l_w = l - 10 \text{ mm} =", ToStr(ctx.LengthReduced, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLw_SNIP), null);
			string lExpl = FormulasBlock.GetNewExplanation(@"l =", ToStr(ctx.Length, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldL_SNIP), null);
			string leExpl = FormulasBlock.GetNewExplanation(@"l_e =", ToStr(ctx.LengthElem, ConverterType.Length), LengthUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLe_SNIP), null);
			string lweExpl = explanationsResourceProvider.GetString(Connections.Report.Keys.WeldLwe_SNIP) + FormulasBlock.UlWrapper(lweMainExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(lwExpl + lExpl + leExpl)));
			block.AddNewExplanation(@"l_{we} =", ToStr(ctx.LengthElemReduced, ConverterType.Length), LengthUnitStr, lweExpl, true, true, false);

			// The 0.45 coefficient appears only in the text; the displayed value is ctx.Rwz_SNIP.
			// For example, R_un 370 MPa gives 0.45·370 = 166.5 MPa.
			string rwzMainExpl = FormulasBlock.GetNewFormula(@"R_{wz} =" + ToStr(0.45, true) + @" \cdot R_{un}", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
			string minFuExpl = FormulasBlock.GetNewExplanation(@"R_{un} =", ToStr(ctx.FuBaseMetal, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Run_SNIP), null);
			string rwzExpl = explanationsResourceProvider.GetString(Connections.Report.Keys.Rwz_SNIP) + FormulasBlock.UlWrapper(rwzMainExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(minFuExpl)));
			block.AddNewExplanation(@"R_{wz} =", ToStr(ctx.Rwz_SNIP, ConverterType.Stress), StressUnitStr, rwzExpl, true, true, false);

			block.AddNewExplanation(@"\gamma_c =", ToStr(ctx.GammaC, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.GammaC), false, true, false);
			// Called after the last explanation, gamma_c, is added and before the block is
			// returned as a string.
			block.GetExplanations();

			return block.GetFormulasBlock();
		}
	}
}
