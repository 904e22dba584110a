/*
 * Builds the HTML formula blocks that report two shear lug checks under LRFD: concrete bearing
 * capacity and concrete breakout. The two methods share no state and follow the same sequence.
 * Each picks a relation symbol from the check's unity ratio, writes a header and the
 * capacity-versus-demand equation, then lists "where" explanations. Those explanations include one
 * nested sub-formula, for N_y or for Psi. Every number shown is read from the result data and
 * formatted through the string utility, so nothing is recomputed here.
 */
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using ConModeler.Report.HtmlReport.Resources;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear
{
	public class ShearLugFormulasGeneratorLRFD : IShearLugFormulasGeneratorAISC
	{
		public ShearLugFormulasGeneratorLRFD()
		{
		}

		/// <summary>
		/// The equation's left side shows P_br from the data. The 1.3 factor appears only as text
		/// and does not change that value.
		/// </summary>
		public string GetBearingCapacityFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			// A unity ratio of exactly 1.0 still prints ">=", so capacity is shown as meeting the
			// lug force V. Only ratios above 1.0 print "<".
			string conditionSymbol = ctx.UnityCheckBearingCapacity <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(Explanations.BearCapacityCheck, S.GetCodeReferenceString("ShearLug"));
			formulasBlock.NewEquation("\\phi_c P_{br} = \\phi \\cdot " + S.ToStr(1.3, true) + " \\cdot f_c' \\cdot A_1 + \\phi \\cdot K_c \\cdot (N_y - P_a) =", S.ToStr(ctx.Pbr, ConverterType.Force), S.ForceUnitStr, conditionSymbol, "V =", S.ToStr(ctx.ShearLugForce, ConverterType.Force), S.ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where, false, EquationPart.Left, "span");
			formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiBr, true), null, Explanations.phiBr);
			formulasBlock.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.Stress), S.StressUnitStr, Explanations.fc);
			formulasBlock.AddNewExplanation("A_1 =", S.ToStr(ctx.ShearLugProjectionArea, ConverterType.Area), S.AreaUnitStr, Explanations.A1Bearing);
			formulasBlock.AddNewExplanation("K_c =", S.ToStr(ctx.Kc, true), null, Explanations.confinementCoeff);
			// The N_y explanation is built as raw HTML. It is the N_y text followed by a list
			// holding the formula, with an inner list for n, A_se and F_y.
			string newFormula = FormulasBlock.GetNewFormula("N_y = n \\cdot A_{se} \\cdot F_y", Explanations.Where.ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("n =", S.ToStr(ctx.NumOfTensionedAnchors, true), null, Explanations.numOfTensAnc);
			string newExplanation2 = FormulasBlock.GetNewExplanation("A_{se} =", S.ToStr(ctx.ConnectorTensileArea, ConverterType.Area), S.AreaUnitStr, Explanations.Ase);
			string newExplanation3 = FormulasBlock.GetNewExplanation("F_y = ", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy);
			string expln = Explanations.Ny + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation + newExplanation2 + newExplanation3)));
			formulasBlock.AddNewExplanation("N_y = ", S.ToStr(ctx.Ny, ConverterType.Force), S.ForceUnitStr, expln, true);
			formulasBlock.AddNewExplanation("P_a =", S.ToStr(ctx.Pa, ConverterType.Force), S.ForceUnitStr, Explanations.Pa);
			// All explanations are added before this call, and the blank line follows it, ending
			// the block.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Follows the same sequence as the bearing check, but compares V_cb from the data with the
		/// lug force. The nested sub-formula here is for Psi.
		/// </summary>
		public string GetShearLugBreakoutCheckFormula(BasePlateShearCheckResData ctx, IFormulaStringUtil S)
		{
			// As in the bearing check, a ratio of exactly 1.0 shows ">=".
			string conditionSymbol = ctx.UnityCheckConeBreakoutResistance <= 1.0 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
			FormulasBlock formulasBlock = new FormulasBlock();
			// The code reference here is a fixed string, while the bearing header asks the utility
			// for it.
			formulasBlock.NewHeader(Explanations.CrtBreakoutCheck, "ACI 349 – B11");
			// The printed constant depends only on whether units are metric. It changes the
			// equation text, not the reported V_cb.
			string text = (FormulasGenerator.AreUnitsMetric() ? S.ToStr(0.33, true) : S.ToStr(4.0, true));

			formulasBlock.NewEquation("\\phi V_{cb} = \\phi \\cdot \\Psi_{\\alpha,v} \\cdot A_{vc} \\cdot" + text + "\\cdot \\sqrt{f_c'} =", S.ToStr(ctx.Vcb, ConverterType.Force), S.ForceUnitStr, conditionSymbol, "V =", S.ToStr(ctx.ShearLugForce, ConverterType.Force), S.ForceUnitStr);
			formulasBlock.NewPlainHtml(Explanations.Where, false, EquationPart.Left, "span");
			formulasBlock.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiS, true), null, Explanations.phiS);
			// Doubled braces in the interpolated string produce the literal LaTeX braces. Only the
			// 0.5 factor is formatted through the utility.
			string newFormula = FormulasBlock.GetNewFormula($"\\Psi_{{\\alpha,V}} = \\sqrt{{\\frac{{1}}{{(\\cos  \\space \\alpha_V)^2 + ({S.ToStr(0.5, true)} \\cdot \\sin \\alpha_V)^2}}}}", Explanations.Where.ToLower());
			string newExplanation = FormulasBlock.GetNewExplanation("\\alpha_V=", S.ToStr(ctx.alphaV, ConverterType.Angle), S.AngleUnitStr, Explanations.AlphaV_AM);
			string expln = Explanations.psiAlphaVShearLug + FormulasBlock.UlWrapper(newFormula + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(newExplanation)));
			formulasBlock.AddNewExplanation("\\Psi_{\\alpha,V} =", S.ToStr(ctx.psiAlphaV, true), null, expln, true);
			formulasBlock.AddNewExplanation("A_{vc} =", S.ToStr(ctx.AvcConeBreakoutArea, ConverterType.Area), S.AreaUnitStr, Explanations.AvcShearLug);
			formulasBlock.AddNewExplanation("f_c' =", S.ToStr(ctx.Fc, ConverterType.Stress), S.StressUnitStr, Explanations.fc);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}
	}
}
