/*
 * Builds the HTML report text for the base plate shear check. GetFormulas accepts only
 * BasePlateShearCheckResData. It has GetBasePlateShearResistanceFormula write one block that
 * compares the resistance V_r with the shear force V and lists the factors behind V_r, then
 * returns the generator's HTML.
 */
using System;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.CAN
{
	/// <summary>
	/// Implementation of base plate shear formulas generator
	/// </summary>
	public class BasePlateShearFormulasCAN : FormulasGenerator
	{
		/// <summary>
		/// Looks up report text by key. It is set once in the constructor and used for the header,
		/// the "Where" line and every explanation label.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Initializes a new instance of the BasePlateShearFormulasCAN class
		/// </summary>
		/// <param name="explanationsResourceProvider">Resource provider for explanations</param>
		public BasePlateShearFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx)
		{
			// A unity check of 1.0 or less prints V_r >= V and anything above prints V_r < V. For
			// example, 1.0 still shows >= while 1.02 shows <.
			string rel = ctx.UnityCheck <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();
			fb.NewHeader(this.explanationsResourceProvider.GetString("BaseShearCheck"));
			// The φc·μ·C product is printed as text only; the number shown is ctx.Vr as supplied,
			// not computed here.
			fb.NewEquation(
							"V_r = \\phi_c \\cdot \\mu \\cdot C =",
							ToStr(ctx.Vr, ConverterType.Force),
							ForceUnitStr,
							rel,
							"V =",
							ToStr(ctx.V, ConverterType.Force),
							ForceUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));
			fb.AddNewExplanation("\\phi_c =", ToStr(ctx.PhiC, ConverterType.Factor), null, explanationsResourceProvider.GetString("PhiC"));
			fb.AddNewExplanation("\\mu =", ToStr(ctx.FrictionCoefficient, ConverterType.Factor), null, explanationsResourceProvider.GetString("FrictionCoeff"));
			fb.AddNewExplanation("C =", ToStr(ctx.CompForce, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("CompressiveForce"));
			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetFormulas(IBaseCheckResData results)
		{
			// A null argument or any other result type fails the pattern match and throws, so ctx
			// is always a usable BasePlateShearCheckResData below.
			if (!(results is BasePlateShearCheckResData ctx))
			{
				throw new ArgumentException("Expected BasePlateShearCheckResData", nameof(results));
			}

			TexGenerator texGenerator = new TexGenerator();
			texGenerator.AddCalculationDescription(GetBasePlateShearResistanceFormula(ctx));
			return texGenerator.GetHtmlContent();
		}
	}
}
