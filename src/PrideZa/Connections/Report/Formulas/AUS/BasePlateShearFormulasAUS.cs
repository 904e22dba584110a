/*
 * Renders the AUS base-plate shear check as an HTML block of TeX formulas, using check results
 * that are already computed. GetFormulas chooses the path. When shear goes through a shear lug, it
 * emits the lug bearing check and then either the lug breakout check or an information note;
 * otherwise it emits the friction check. Each private builder makes its own FormulasBlock in a
 * fixed order (header, main equation, "Where" subheader, explanation rows, explanations, blank
 * line) and returns its HTML, which GetFormulas collects in a TexGenerator.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
using System;
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.PresentationLogic;
using PrideZa.Connections.PresentationLogic.Models;
using PrideZa.SteelCommon.Translations;
using PrideZa.ReportTools;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ConnectionCheck;

namespace PrideZa.Connections.Report.Formulas.AUS
{
	/// <summary>
	/// FormulasGenerator BasePlateShearFormulas for AUS
	/// </summary>
	public class BasePlateShearFormulasAUS : FormulasGenerator
	{
		/// <summary>
		/// Supplies every localized header, label and message by key; it is set only in the
		/// constructor.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		/// <summary>
		/// BasePlateShearFormulasAUS
		/// </summary>
		public BasePlateShearFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Friction path: shows the design friction resistance ctx.Vr against the design shear
		/// ctx.V, then explains φ, μ and N_c*. The relation symbol follows ctx.UnityCheck: at 0.8
		/// or exactly 1 it prints ≥, and at 1.2 it prints &lt;.
		/// </summary>
		private string GetBasePlateShearResistanceFormula(BasePlateShearCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheck <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock resultsBlock = new FormulasBlock();

			resultsBlock.NewHeader(explanationsResourceProvider.GetString("BaseShearCheck"), CodeReferences.AUS.BasePlateShear);

			//equation
			resultsBlock.NewEquation($"\\phi V_f = \\phi \\cdot \\mu \\cdot N_c^* =", ToStr(ctx.Vr, ConverterType.Force), ForceUnitStr, uc, $"V^* =", ToStr(ctx.V, ConverterType.Force), ForceUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			// The coefficient rows pass a null unit because φ and μ are dimensionless; the force
			// row uses ForceUnitStr.
			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiC, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiC"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"\mu =", ToStr(ctx.FrictionCoefficient, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("mu"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"N_c^* =", ToStr(ctx.Nsd, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("Nsd"), noExplWrapper: false, newEquation: true);

			// Called once, after the last explanation row and before the blank line, so any new
			// row belongs above it.
			resultsBlock.GetExplanations();

			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Lug bearing check: the TeX text holds the 0.85 factor, but the printed value is the
		/// precomputed ctx.Pbr, so editing the constant in the string changes only the display.
		/// Doubled braces in the interpolated string emit literal TeX braces, as in A_{sl}.
		/// </summary>
		private string GetBearingCapacityFormula(BasePlateShearCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckBearingCapacity <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock resultsBlock = new FormulasBlock();

			resultsBlock.NewHeader(explanationsResourceProvider.GetString("CrtBearingCheck"), CodeReferences.AUS.CrtBearingCapacity);

			//equation
			resultsBlock.NewEquation($"\\phi_c V_b ={ToStr(0.85, true)} \\cdot \\phi_c \\cdot f_c' \\cdot A_{{sl}} =", ToStr(ctx.Pbr, ConverterType.Force), ForceUnitStr, uc, $"V^* =", ToStr(ctx.ShearLugForce, ConverterType.Force), ForceUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			resultsBlock.AddNewExplanation(@"\phi_c =", ToStr(ctx.PhiBr, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiC"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"f_c' =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"A_{sl} =", ToStr(ctx.ShearLugProjectionArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Asl"), noExplWrapper: false, newEquation: true);

			resultsBlock.GetExplanations();

			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Lug breakout check: ctx.Vcb is compared with the lug force component, and that component
		/// is repeated as the last explanation row.
		/// </summary>
		private string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx)
		{
			//GetUC
			string uc = ctx.UnityCheckConeBreakoutResistance <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock resultsBlock = new FormulasBlock();

			resultsBlock.NewHeader(explanationsResourceProvider.GetString("ShearBreakoutCheck"), CodeReferences.AUS.ShearLugBreakout);

			//equation
			resultsBlock.NewEquation($"\\phi V_{{ce}} = \\phi \\cdot{ToStr(0.33, true)}\\cdot \\sqrt{{f_c'}} \\cdot A_{{vc}} =", ToStr(ctx.Vcb, ConverterType.Force), ForceUnitStr, uc, $"V^* =", ToStr(ctx.ShearLugForceComponent, ConverterType.Force), ForceUnitStr);

			//Explanation table
			resultsBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"), false, EquationPart.SubHeader, "span");

			resultsBlock.AddNewExplanation(@"\phi =", ToStr(ctx.PhiS, ConverterType.Coefficient), null, explanationsResourceProvider.GetString("PhiC"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"f_c' =", ToStr(ctx.Fc, ConverterType.Stress), StressUnitStr, explanationsResourceProvider.GetString("fc"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"A_{vc} =", ToStr(ctx.AvcConeBreakoutArea, ConverterType.Area), AreaUnitStr, explanationsResourceProvider.GetString("Avc"), noExplWrapper: false, newEquation: true);
			resultsBlock.AddNewExplanation(@"V^* =", ToStr(ctx.ShearLugForceComponent, ConverterType.Force), ForceUnitStr, explanationsResourceProvider.GetString("ShearLugForceComponent"), noExplWrapper: false, newEquation: true);

			resultsBlock.GetExplanations();

			resultsBlock.NewBlankLine(1);
			return resultsBlock.GetFormulasBlock();
		}
		/// <inheritdoc />
		public override string GetFormulas(IBaseCheckResData results)
		{
			// A result of any other type, or null, makes the cast yield null, and the method then
			// throws.
			BasePlateShearCheckResData ctx = results as BasePlateShearCheckResData;
			if (ctx == null)
			{
				throw new ArgumentException("Expected BasePlateShearCheckResData", nameof(results));
			}
			TexGenerator calc = new TexGenerator();
			// The transfer method chooses between the shear-lug path (bearing, then breakout or a
			// note) and the friction path; the if/else means only one of the two is emitted.
			if (CalculatorUtil.IsShearForceTransferedByShearLug(ctx.ShearForceTransferMethod))
			{
				calc.AddCalculationDescription(GetBearingCapacityFormula(ctx));
				// The breakout formula is added only when the cone breakout check type covers
				// shear.
				if (AnchorageTypeFactory.IsConeBreakoutCheckTypeBothOrShear(ctx.ConeBreakoutCheckType))
				{
					calc.AddCalculationDescription(GetShearLugBreakoutCheckFormula(ctx));
				}
				else
				{
					// Without a shear breakout check, a note replaces the breakout formula. Its
					// text is the localized first part, then ctx.V with its force unit and a
					// closing period.
					calc.AddCalculationDescription(GetFormulasInfoMessage(explanationsResourceProvider.GetString("SupReinforcementHeader"), explanationsResourceProvider.GetString("SupReinforcementMsgPart1") + " " + ToStr(ctx.V, ConverterType.Force) + " " + ForceUnitStr + "."));
				}
			}
			else
			{
				calc.AddCalculationDescription(GetBasePlateShearResistanceFormula(ctx));
			}
			return calc.GetHtmlContent();
		}
	}
}
