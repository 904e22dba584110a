/*
 * Builds the HTML report block for the LRFD base-plate shear check, comparing φ_c·μ·C with the
 * applied shear V. It only reads values already stored on the check result and formats them
 * through S, without computing anything. A header, one equation, a "where" line and explanations
 * for φ_c, μ and C are queued on a new FormulasBlock, which is then rendered and returned.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using SyneLin.Connections.IRC.IRC_Utils;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBase.Properties;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	/// <summary>
	/// Provide formulas for report
	/// </summary>
	public class BasePlateShearFormulasLRFD : IBasePlateShearFormulasGeneratorAISC
	{
		/// <summary>
		/// BasePlateShearFormulasLRFD constructor
		/// </summary>
		public BasePlateShearFormulasLRFD()
		{
		}

		/// <inheritdoc/>
		public string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			// A unity check of 1.0 or less is shown as resistance >= V, anything above as <; for
			// example 0.98 gives >=.
			var symbol = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
	
			FormulasBlock formulas = new FormulasBlock();
			formulas.NewHeader(Explanations.BaseShearCheck, S.GetCodeReferenceString("BasePlateShear"));
			formulas.NewEquation(
				"\\phi_c V_r = \\phi_c \\cdot \\mu \\cdot C =",
				S.ToStr(ctx.Vr, ConverterType.ForceType), S.ForceUnitStr, symbol,
				"V =", S.ToStr(ctx.V, ConverterType.ForceType), S.ForceUnitStr);
			formulas.NewPlainHtml(Explanations.Where, htmlTag: "span");
			formulas.AddNewExplanation("\\phi_c =",
				S.ToStr(ctx.PhiC, isNoUnit: true), null, Explanations.PhiC);
			formulas.AddNewExplanation("\\mu =",
				S.ToStr(ctx.FrictionCoefficient, isNoUnit: true), null,
				Explanations.FrictionCoeff);
			// C is printed from Nsd, so the equation's label and the property it reads have
			// different names.
			formulas.AddNewExplanation("C =",
				S.ToStr(ctx.Nsd, ConverterType.ForceType), S.ForceUnitStr,
				Explanations.CompressiveForce);
			formulas.GetExplanations();
			formulas.NewBlankLine(1);

			return formulas.GetFormulasBlock();
		}
	}
}
