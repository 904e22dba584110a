/*
 * Produces the HTML report text for the concrete block compressive resistance check. GetFormulas
 * accepts only ConcreteBlockCheckResData and adds one block. That block either stops with a note
 * when zero-stress areas are present, or compares the maximum bearing stress f_{p,max} with the
 * average stress σ. The derivation of f_{p,max} is then explained as a nested list of φc, f_c',
 * A_1 and A_2.
 */
using System;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using ConModeler.ConnectionPlugIn;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Formulas.CAN
{
	/// <summary>
	/// Implementation of concrete block formulas generator
	/// </summary>
	public class ConcreteBlockFormulasCAN : FormulasGenerator
	{
		/// <summary>
		/// Text lookup by key for the header, the "Where" line and each explanation. It is assigned
		/// only in the constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// Initializes a new instance of the ConcreteBlockFormulasCAN class
		/// </summary>
		/// <param name="explanationsResourceProvider">Resource provider for explanations</param>
		public ConcreteBlockFormulasCAN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetConcreteBlockCompressiveResistanceFormula(ConcreteBlockCheckResData ctx)
		{
			// A stress unity check up to 1.0 prints f_{p,max} >= σ, and above 1.0 prints <.
			string rel = ctx.UnityCheckStress <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock fb = new FormulasBlock();

			fb.NewHeader(
					this.explanationsResourceProvider.GetString("CompressiveResCheck"),
					CodeReferenceProvider.GetSteel(ReferenceSteel.RsCheckerCan));

			// The header is already in fb, so the early return hands fb to the note helper and
			// that block replaces the equation and explanations entirely.
			if (CommonFormulas.HasConcreteBlockZeroStressAreas(ctx))
			{
				return CommonFormulas.GetNoteThatConcreteBlockCheckWasNotPerformedDueToZeroStressAreas(fb, explanationsResourceProvider);
			}

			// The left value is taken from ctx.Fck and the right from ctx.AverageStress, both
			// converted as stresses.
			fb.NewEquation(
				"f_{p,max} =",
				ToStr(ctx.Fck, ConverterType.Stress),
				this.StressUnitStr,
				rel,
				"\\sigma =",
				ToStr(ctx.AverageStress, ConverterType.Stress),
				this.StressUnitStr);

			fb.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			// Shows f_{p,max} as 0.85·φc·f_c'·√(A_2/A_1) capped at 1.7·φc·f_c'. The cap and ratio
			// are text; the numeric result is the one printed above.
			string formula = FormulasBlock.GetNewFormula("f_{p,max} = " + ToStr(0.85, true) + @"\cdot \phi_c \cdot f_c' \cdot \sqrt{\frac{A_2}{A_1}} \le" + ToStr(1.7, true) + @"\cdot \phi_c \cdot f_c'", explanationsResourceProvider.GetString("Where").ToLower());
			string phiCTxt = FormulasBlock.GetNewExplanation(@"\phi_c=", ToStr(ctx.PhiCrt, ConverterType.Factor), null, explanationsResourceProvider.GetString("PhiC"));
			string fcTxt   = FormulasBlock.GetNewExplanation("f_c'=", ToStr(ctx.Fc, ConverterType.Stress), this.StressUnitStr, explanationsResourceProvider.GetString("fc"));
			// A_1 is filled from Aeff and A_2 from Aeff2.
			string a1Txt = FormulasBlock.GetNewExplanation("A_1=", ToStr(ctx.Aeff, ConverterType.Area), this.AreaUnitStr, explanationsResourceProvider.GetString("A1"));
			string a2Txt = FormulasBlock.GetNewExplanation("A_2=", ToStr(ctx.Aeff2, ConverterType.Area), this.AreaUnitStr, explanationsResourceProvider.GetString("A2"));
			string expValue = explanationsResourceProvider.GetString("fp") + FormulasBlock.UlWrapper(formula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(phiCTxt + fcTxt + a1Txt + a2Txt)));

			// No value or unit is given here because the numbers already appear in the equation
			// line; the true flag marks the nested, pre-built explanation.
			fb.AddNewExplanation("f_{p,max}", null, null, expValue, true);
			fb.AddNewExplanation(@"\sigma", null, null, explanationsResourceProvider.GetString("Sigma"));

			fb.GetExplanations();
			fb.NewBlankLine(1);

			return fb.GetFormulasBlock();
		}

		/// <inheritdoc/>
		public override string GetFormulas(IBaseCheckResData results)
		{
			if (!(results is ConcreteBlockCheckResData ctx))
			{
				throw new ArgumentException("Expected ConcreteBlockCheckResData", nameof(results));
			}

			TexGenerator texGenerator = new TexGenerator();
			// Uses the same call whether the block holds the full check or only the zero-stress
			// note.
			texGenerator.AddCalculationDescription(GetConcreteBlockCompressiveResistanceFormula(ctx));
			return texGenerator.GetHtmlContent();
		}
	}
}
