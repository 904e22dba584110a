/*
 * Renders the SNIP concrete block bearing check as an HTML fragment. GetFormulas checks the result
 * type and passes one block from GetConcreteBlockBearingResistanceFormula to a TexGenerator. The
 * block compares ψ·R_b,loc·A_b,loc with the axial force N. It nests the derivations of R_b and φ_b
 * inside their explanations as HTML lists. When the result has zero-stress areas, only the header
 * and a note are produced.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;

namespace PrideZa.Connections.Report.Formulas.SNIP
{
	internal class ConcreteBlockFormulasSNIP : FormulasGenerator
	{
		/// <summary>
		/// Explanations provider from the constructor; every text in the block, including the
		/// nested sub-explanations, is looked up through it.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		public ConcreteBlockFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			// Null and other result types both fail the cast and end in the ArgumentException.
			ConcreteBlockCheckResData concreteBlockCheckResData = results as ConcreteBlockCheckResData;
			if (concreteBlockCheckResData == null)
			{
				throw new ArgumentException("Expected ConcreteBlockCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			texGenerator.AddCalculationDescription(this.GetConcreteBlockBearingResistanceFormula(concreteBlockCheckResData));
			return texGenerator.GetHtmlContent();
		}

		private string GetConcreteBlockBearingResistanceFormula(ConcreteBlockCheckResData ctx)
		{
			// Uses ≥ when the stress unity check is at most 1.0, including exactly 1.0, and <
			// otherwise.
			string checkSign = (ctx.UnityCheckStress <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.explanationsResourceProvider.GetString("ConcreteBlockBearingRes"), CodeReferences.SNIP.CrtBlockRes);
			// The header is already in the block, so the note returned by the helper keeps the
			// check title. No equation or explanation is written in this case.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(formulasBlock, this.explanationsResourceProvider);
			}
			formulasBlock.NewEquation("\\psi \\cdot R_{b,loc} \\cdot A_{b,loc} =", this.ToStr(ctx.CrtBearingStrength, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, checkSign, "N =", this.ToStr(ctx.Nsd, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr);
			formulasBlock.NewPlainHtml(this.explanationsResourceProvider.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("N =", this.ToStr(ctx.Nsd, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.explanationsResourceProvider.GetString("N_SNIP"), false, true, false);
			formulasBlock.AddNewExplanation("\\psi =", this.ToStr(ctx.Psi_SNIP, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.explanationsResourceProvider.GetString("PsiSNIP"), false, true, false);
			// The value shown for R_b,loc is ctx.FckExt as stored; φ_b·R_b appears only in the
			// formula text.
			formulasBlock.AddNewExplanation("R_{b,loc} = \\varphi_b \\cdot R_b =", this.ToStr(ctx.FckExt, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.explanationsResourceProvider.GetString("Rbloc_SNIP"), false, true, false);
			string rbFormula = FormulasBlock.GetNewFormula("R_b = \\frac{R_{bn}}{\\gamma_b}", this.explanationsResourceProvider.GetString("Where").ToLower());
			string rbnExplanation = FormulasBlock.GetNewExplanation("R_{bn} =", this.ToStr(ctx.Fck, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.explanationsResourceProvider.GetString("fc"), null, " ", true);
			string gammaBExplanation = FormulasBlock.GetNewExplanation("\\gamma_b =", this.ToStr(ctx.GammaB_SNIP, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.explanationsResourceProvider.GetString("gammaB_SNIP"), null, " ", true);
			// The R_b explanation nests its formula and a further list holding R_bn and γ_b, so
			// the report shows the derivation one level below the R_b line.
			string rbExplanation = this.explanationsResourceProvider.GetString("Rb_SNIP") + FormulasBlock.UlWrapper(rbFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(rbnExplanation + gammaBExplanation)));
			// This call and the φ_b explanation pass true where the others pass false; they are
			// the only explanations whose text holds nested HTML lists.
			formulasBlock.AddNewExplanation("R_b =", this.ToStr(ctx.FckFactored, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, rbExplanation, true, true, false);
			// The 0.8 factor and the 1.0 to 2.5 bounds appear only in the text. E.g. A_b,max =
			// 4·A_b,loc gives 0.8·2 = 1.6, inside the bounds, while a ratio of 16 gives 3.2, which
			// the stated upper bound holds to 2.5. The value actually printed is ctx.PhiB_SNIP.
			string phiBFormula = FormulasBlock.GetNewFormula("\\varphi_b =" + this.ToStr(0.8, true) + "\\cdot \\sqrt{\\frac{A_{b,max}}{A_{b,loc}}}; " + this.ToStr(1.0, true) + " \\le \\varphi_b \\le" + this.ToStr(2.5, true), this.explanationsResourceProvider.GetString("Where").ToLower());
			// A_b,loc is taken from Aeff and A_b,max from Aeff2.
			string abLocExplanation = FormulasBlock.GetNewExplanation("A_{b,loc}=", this.ToStr(ctx.Aeff, SyneLin.Connections.Data.ConverterType.Type_04_AreaBasicUnits), this.AreaUnitStr, this.explanationsResourceProvider.GetString("AblocSNIP"), null, " ", true);
			string abMaxExplanation = FormulasBlock.GetNewExplanation("A_{b,max}=", this.ToStr(ctx.Aeff2, SyneLin.Connections.Data.ConverterType.Type_04_AreaBasicUnits), this.AreaUnitStr, this.explanationsResourceProvider.GetString("AbmaxSNIP"), null, " ", true);
			string phiBExplanation = this.explanationsResourceProvider.GetString("phiB_SNIP") + FormulasBlock.UlWrapper(phiBFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(abLocExplanation + abMaxExplanation)));
			formulasBlock.AddNewExplanation("\\varphi_b =", this.ToStr(ctx.PhiB_SNIP, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, phiBExplanation, true, true, false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}
	}
}
