/*
 * Builds the report section for a preloaded-bolt slip check under SNIP. GetFormulas casts the
 * check result to BoltCheckResData and adds the formula block from GetBoltShearResistanceFormula
 * to a TexGenerator. When detailing failed, it then adds a detailing message. The formula method
 * fills one FormulasBlock in a fixed order: the header, the N_bf versus N_s equation, nested
 * explanations for Q_bh, then gamma_b or gamma_b', then gamma_c, and finally an optional note. The
 * stored resource provider supplies the translated labels used throughout.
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
	/// FormulasGenerator implementation for PreBolt (Preloaded Bolt) check calculations according to SNIP
	/// </summary>
	internal class PreBoltFormulasSNIP : FormulasGenerator
	{
		/// <summary>
		/// Source of the localized header, explanation and note strings, shared by both methods and
		/// assigned only in the constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="explanationsResourceProvider">Explanations resource provider</param>
		public PreBoltFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <inheritdoc />
		public override string GetFormulas(IBaseCheckResData results)
		{
			// Any other result type, or null, gives null here, so the method throws instead of
			// rendering a report from the wrong data.
			var formulaCtx = results as BoltCheckResData;
			if (formulaCtx is null)
			{
				throw new ArgumentException("Expected BoltCheckResData", nameof(results));
			}

			var texGenerator = new TexGenerator();
			texGenerator.AddCalculationDescription(GetBoltShearResistanceFormula(formulaCtx));

			// The detailing message follows the slip formula only when detailing failed and bolt
			// detailing data exists; a failed status with null DetailingChecksBolt adds nothing.
			if (!formulaCtx.IsDetailingStatusOK && formulaCtx.DetailingChecksBolt != null)
				texGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(formulaCtx, InitializeDetailingCodeReference(), explanationsResourceProvider));

			return texGenerator.GetHtmlContent();
		}

		private string GetBoltShearResistanceFormula(BoltCheckResData ctx)
		{
			// The relation is written from resistance to force. A unity check of 1.0 or less
			// prints ">=" (N_bf >= N_s), anything above prints "<". For example, 0.8 gives ">="
			// and 1.05 gives "<".
			string rel = ctx.UnityCheckShear <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// writing the equation
			var block = new FormulasBlock();
			block.NewHeader(explanationsResourceProvider.GetString(Connections.Report.Keys.SlipCheck), CodeReferences.SNIP.PreBoltShear);
			// Any positive tension switches the symbol to the reduced factor gamma_b'. Zero or
			// negative tension keeps plain gamma_b, which matches the branch at the tension check
			// further down.
			string gammaBPsi = ctx.BoltTensionForce > 0 ? @"\gamma_b'" : @"\gamma_b";
			block.NewEquation($@"N_{{bf}} = Q_{{bh}} \cdot{gammaBPsi}\cdot \gamma_c =", ToStr(ctx.BoltShearResistance, ConverterType.Force), ForceUnitStr, rel, @"N_s =", ToStr(ctx.BoltShearForce, ConverterType.Force), ForceUnitStr);

			// writing explanation of formula parts
			block.NewPlainHtml(explanationsResourceProvider.GetString(nameof(Keys.Where)), false, EquationPart.SubHeader);
			// The Q_bh explanation nests its own formula and the component explanations inside
			// UL/LI wrappers, so they render as a sub-list under the Q_bh row.
			string mainExpl = FormulasBlock.GetNewFormula(@"Q_{bh} = \frac{R_{bt} \cdot A_{bn} \cdot \mu}{\gamma_h}", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
			string sigmaExpl = FormulasBlock.GetNewExplanation(@"R_{bt}=", ToStr(ctx.DesignPreloadStrength, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Rbh), null);
			string sigmaU2Expl = FormulasBlock.GetNewExplanation(@"R_{bun}=", ToStr(ctx.ConnectorFu, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Rbun), null);
			string tensionArea = FormulasBlock.GetNewExplanation(@"A_{bn}=", ToStr(ctx.ConnectorTensileArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.AbTensile), null);
			string mu = FormulasBlock.GetNewExplanation(@"\mu=", ToStr(ctx.SlipResistanceCoeff, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.mi), null);
			string gammaH = FormulasBlock.GetNewExplanation(@"\gamma_h=", ToStr(ctx.SlipGammaH_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.SlipGammaH_SNIP), null);
			string QbhExpl = explanationsResourceProvider.GetString(Connections.Report.Keys.Qbh) + FormulasBlock.UlWrapper(mainExpl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(sigmaExpl + sigmaU2Expl + tensionArea + mu + gammaH)));
			block.AddNewExplanation("Q_{bh} =", ToStr(ctx.Qbh, ConverterType.Force), ForceUnitStr, QbhExpl, true, true, false);

			// This uses the same condition as the gamma_b symbol choice above, so the symbol in
			// the main equation and the explained factor always agree.
			if (ctx.BoltTensionForce > 0)
			{
				// This is only the formula text, gamma_b' = max(gamma_b·(1 − N_t/P_b), 0). For
				// example, gamma_b 1.0, N_t 50 kN and P_b 200 kN give 0.75. Any N_t ≥ P_b gives 0.
				// The printed value comes from SlipGammaBtens_SNIP and is not computed here.
				string expl = FormulasBlock.GetNewFormula(@"\gamma_b' = \text{max} (\gamma_b \cdot \left( 1 - \frac{N_t}{P_b} \right), 0)", explanationsResourceProvider.GetString(nameof(Keys.Where)).ToLower());
				string gammaBTens = FormulasBlock.GetNewExplanation(@"\gamma_b=", ToStr(ctx.SlipGammaB_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.SlipGammaB_SNIP), null);
				string nT = FormulasBlock.GetNewExplanation(@"N_t =", ToStr(ctx.BoltTensionForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Nt), null);
				string pb = FormulasBlock.GetNewExplanation(@"P_b = R_{bt} \cdot A_{bn} =", ToStr(ctx.BoltPreloadedForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString(Connections.Report.Keys.Pb), null);
				string dummyExp = explanationsResourceProvider.GetString(Connections.Report.Keys.SlipGammaBtens_SNIP) + FormulasBlock.UlWrapper(expl + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(gammaBTens + nT + pb)));
				block.AddNewExplanation(@"\gamma_b'=", ToStr(ctx.SlipGammaBtens_SNIP, ConverterType.Unitless), null, dummyExp, true, true, false);
			}
			else
			{
				block.AddNewExplanation(@"\gamma_b =", ToStr(ctx.SlipGammaB_SNIP, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.SlipGammaB_SNIP), false, true, false);
			}

			block.AddNewExplanation(@"\gamma_c =", ToStr(ctx.PhiBoltTensionShear, ConverterType.Unitless), null, explanationsResourceProvider.GetString(Connections.Report.Keys.GammaC), false, true, false);
			// Called once all explanations are added; the optional note and the blank line are
			// added after it.
			block.GetExplanations();

			// The note appears only when tension strictly exceeds the preload force, the case
			// where the max(…, 0) clamps gamma_b' to zero. Equal values do not trigger it.
			if (ctx.BoltTensionForce > ctx.BoltPreloadedForce)
			{
				block.NewPlainHtml(explanationsResourceProvider.GetString(Connections.Report.Keys.SnipPreloadedBoltCheckNote), true, EquationPart.SubHeader);
			}

			block.NewBlankLine();

			return block.GetFormulasBlock();
		}
	}
}
