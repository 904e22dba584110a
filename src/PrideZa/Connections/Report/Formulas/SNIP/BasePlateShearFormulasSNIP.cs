/*
 * Renders the SNIP base-plate shear check as an HTML report fragment. GetFormulas checks the
 * result type and builds one formula block through GetBasePlateShearResistanceFormula, then wraps
 * that block in a TexGenerator. The block compares the friction resistance V_f = f·N_c with the
 * acting shear V, and explains both factors with texts looked up from the explanations provider.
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
	internal class BasePlateShearFormulasSNIP : FormulasGenerator
	{
		/// <summary>
		/// Explanations provider passed to the constructor; every header and explanation text in
		/// the block is looked up through it by key.
		/// </summary>
		private IExplanationsResourceProvider xe;

		public BasePlateShearFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.xe = explanationsResourceProvider;
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			// A null argument also fails this cast, so both null and a result from another check
			// type end in the ArgumentException below.
			BasePlateShearCheckResData basePlateShearCheckResData = results as BasePlateShearCheckResData;
			if (basePlateShearCheckResData == null)
			{
				throw new ArgumentException("Expected BasePlateShearCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			texGenerator.AddCalculationDescription(this.GetBasePlateShearResistanceFormula(basePlateShearCheckResData));
			return texGenerator.GetHtmlContent();
		}

		private string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx)
		{
			// Shows resistance ≥ action when the unity check is at most 1.0, including exactly
			// 1.0, and < otherwise; e.g. Vr 50 kN against V 40 kN gives 0.8 and the sign ≥.
			string hTMLRel = (ctx.UnityCheck <= 1.0) ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xe.GetString("BaseShearCheck"), CodeReferences.SNIP.BasePlateShear);
			formulasBlock.NewEquation("V_f = f \\cdot N_c =", this.ToStr(ctx.Vr, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, hTMLRel, "V =", this.ToStr(ctx.V, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr);
			formulasBlock.NewPlainHtml(this.xe.GetString("Where"), false, EquationPart.Second, "span");
			formulasBlock.AddNewExplanation("f =", this.ToStr(ctx.FrictionCoefficient, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xe.GetString("frictionFactor"), false, true, false);
			formulasBlock.AddNewExplanation("N_c =", this.ToStr(ctx.Nsd, SyneLin.Connections.Data.ConverterType.Type_06_ForceBasicUnits), this.ForceUnitStr, this.xe.GetString("Nc_SNIP"), false, true, false);
			// The explanations collected by AddNewExplanation are emitted here, after the equation
			// and the "Where" line, so the order of these calls is the order they appear in the
			// report.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}
	}
}
