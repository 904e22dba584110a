/*
 * Builds the HTML report blocks that show the LRFD checks for a standoff anchor: axial tension,
 * axial compression, shear, bending, and the steel and concrete interactions. Each public method
 * reads values already computed in a BoltCheckResData and formats them with IFormulaStringUtil
 * into unit-aware strings. It then writes them to a new FormulasBlock in a fixed order: header
 * with code reference, main equation, a "where" line, explanations, and a blank line, after which
 * it returns the block string. No state is kept between calls, so the methods can run in any
 * order. Beyond choosing comparison symbols, taking absolute values and rounding percentages, they
 * do no design arithmetic.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ReportTools;
using System;

namespace ConModeler.Report.HtmlReport.AISC.Formulas.Anchors
{
	/// <summary>
	/// StandOff Anchor Formulas for LRFD for AISC 360-16
	/// </summary>
	public class StandOffAnchorFormulasLRFD : IStandOffAnchorFormulasGeneratorAISC
	{
		/// <summary>
		/// The class has no fields, so this constructor has nothing to set up.
		/// </summary>
		public StandOffAnchorFormulasLRFD()
		{
		}

		/// <summary>
		/// Get StandOff Material tensile capacity formula
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandOffAnchorAxialTensileCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// Unlike the other checks, this one picks the symbol by comparing resistance to force
			// directly. For example, a resistance of 50 kN against a force of 50 kN shows ">=",
			// because equality counts as passing.
			string xCondTension = ctx.BoltTensionResistance >= ctx.BoltTensionForce ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			// Each call builds a fresh block, so output from earlier calls never leaks into this
			// one.
			FormulasBlock f = new FormulasBlock();
			// The header's code reference is looked up by the key "StandOffTension" through the
			// string utility.
			f.NewHeader(Explanations.StandoffTensileRes, S.GetCodeReferenceString("StandOffTension"));
			// The left side prints the tension resistance and the right side prints the applied
			// tension force, joined by the symbol chosen above.
			f.NewEquation("\\phi_t P_n = \\phi_t \\cdot A_s \\cdot F_y =", S.ToStr(ctx.BoltTensionResistance, ConverterType.Force), S.ForceUnitStr, xCondTension, $"F_t =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr);
			f.NewPlainHtml(Explanations.Where);
			f.AddNewExplanation("\\phi_t =", S.ToStr(ctx.PhiLRFD, ConverterType.Number), null, Explanations.phi, false, true);
			f.AddNewExplanation("A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As, false, true);
			f.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy, false, true);
			// GetExplanations is called only after every explanation is added and before the
			// trailing blank line, the same order every method here follows.
			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Get StandOff Material compression capacity formula
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandOffAnchorAxialCompressionCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// The symbol comes from UnityCheckCompression, not from comparing the printed numbers.
			// A ratio of exactly 1 still shows ">=".
			var xCond = ctx.UnityCheckCompression <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock f = new FormulasBlock();
			f.NewHeader(Explanations.StandoffCompressiveRes, S.GetCodeReferenceString("StandOffCompression"));
			// The demand is printed as the absolute value of BoltTensionForce, so a force of -20
			// kN appears as 20 kN.
			f.NewEquation("\\phi_c P_n = \\phi_c \\cdot F_{cr} \\cdot A_s = ", S.ToStr(ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr, xCond, $"F_t =", S.ToStr(Math.Abs(ctx.BoltTensionForce), ConverterType.Force), S.ForceUnitStr);
			f.NewPlainHtml(Explanations.Where);
			f.AddNewExplanation("\\phi =", S.ToStr(ctx.PhiLRFD, ConverterType.Number), null, Explanations.phi, false, true);
			// FcrStandOffFstEq only chooses which critical-stress expression labels the line. Both
			// branches print the same ctx.Fcr value.
			if (ctx.FcrStandOffFstEq)
			{
				// The 0.658 coefficient is written into the label text through S.ToStr, so it is
				// formatted like the other numbers.
				f.AddNewExplanation("F_{cr} = " + S.ToStr(0.658) + " ^{\\frac{F_y}{F_e}} \\cdot F_y =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, Explanations.Fcr, false, true);
			}
			else
			{
				f.AddNewExplanation("F_{cr} = " + S.ToStr(0.877) + " \\cdot F_e =", S.ToStr(ctx.Fcr, ConverterType.Stress), S.StressUnitStr, Explanations.Fcr, false, true);
			}
			// The label writes the effective length as 2·l, matching L_c below. For example, a gap
			// l of 30 mm gives L_c of 60 mm.
			f.AddNewExplanation("F_e = \\frac{\\pi^2 \\cdot E}{\\left(\\frac{2 \\cdot l}{r}\\right)^2} =", S.ToStr(ctx.Fe, ConverterType.Stress), S.StressUnitStr, Explanations.Fe, false, true);
			f.AddNewExplanation("L_c = 2 \\cdot l = ", S.ToStr(ctx.LcStandOff, ConverterType.Length), S.LengthUnitStr, Explanations.Lc, false, true);
			f.AddNewExplanation("l =", S.ToStr(ctx.le, ConverterType.Length), S.LengthUnitStr, Explanations.Lgap, false, true);
			f.AddNewExplanation("r = \\sqrt{\\frac{I}{A_s}} =", S.ToStr(ctx.r, ConverterType.Length), S.LengthUnitStr, Explanations.rGyration, false, true);
			// The moment of inertia is shown from the diameter d_s, while the area line below uses
			// the thread-reduced area.
			f.AddNewExplanation("I = \\frac{\\pi \\space \\cdot \\space {d_s}^4}{64} =", S.ToStr(ctx.Is, ConverterType.Length4), S.Length4UnitStr, Explanations.I, false, true);
			f.AddNewExplanation("A_s = ", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As, false, true);
			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Get StandOff Material shear capacity formula
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandOffAnchorShearCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// The symbol follows UnityCheckShearRes, so at a ratio of 1 or less it shows ">=".
			var xCond = ctx.UnityCheckShearRes <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock f = new FormulasBlock();
			f.NewHeader(Explanations.StandoffShearRes, S.GetCodeReferenceString("StandOffShear"));
			// The 0.6 factor is part of the label only; the printed value is the precomputed
			// BoltShearResistanceAnchor.
			f.NewEquation("\\phi_v V_n = \\phi_v \\cdot" + S.ToStr(0.6) + "\\cdot A_v \\cdot F_y =", S.ToStr(ctx.BoltShearResistanceAnchor, ConverterType.Force), S.ForceUnitStr, xCond, $"V =", S.ToStr(ctx.BoltShearForce, ConverterType.Force), S.ForceUnitStr);
			f.NewPlainHtml(Explanations.Where);
			//Explanation
			f.AddNewExplanation("\\phi_v =", S.ToStr(ctx.PhiLRFD, ConverterType.Number), null, Explanations.phi, false, true);
			// The A_v explanation is built as nested HTML. The "where" sentence is lowercased so
			// it reads mid-sentence, and it carries the 0.844·A_s relation followed by a nested
			// list holding the A_s value.
			string where = FormulasBlock.GetNewFormula("A_v =" + S.ToStr(0.844, false) + "\\cdot A_s", Explanations.Where.ToLower());
			string avValue = FormulasBlock.GetNewExplanation("A_s =", S.ToStr(ctx.AnchorAreaRedByThread, ConverterType.Area), S.AreaUnitStr, Explanations.As, null, " ", true);
			string comment = Explanations.Av + FormulasBlock.UlWrapper(where + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(avValue)));
			// The composed HTML is passed as the description, with the fifth argument set to true,
			// unlike the plain-text explanations.
			f.AddNewExplanation("A_v =", S.ToStr(ctx.Av, ConverterType.Area), S.AreaUnitStr, comment, true, true);
			f.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy, false, true);
			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Get StandOff material bending capacity formula
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandOffAnchorBendingCapacityFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// The symbol follows UnityCheckBending, so a ratio of 1 or less shows ">=".
			var xCond = ctx.UnityCheckBending <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

			FormulasBlock f = new FormulasBlock();

			f.NewHeader(Explanations.StandoffBendingRes, S.GetCodeReferenceString("StandOffBending"));
			// This first equation states the governing limit between the plastic and 1.6·S_x
			// forms, with no values or units.
			f.NewEquation("\\phi_b M_n = \\phi_b \\cdot Z \\cdot F_y", null, null, FormulasBlock.GetHTMLRel("<="), "\\phi_b \\cdot " + S.ToStr(1.6) + " \\cdot S_x \\cdot F_y");
			// BendingResistanceLimitReached only decides which expression labels
			// ctx.MomentResistance. The printed resistance is the same field in both branches.
			if(!ctx.BendingResistanceLimitReached)
			{
				f.NewEquation("\\phi_b M_n = \\phi_b \\cdot Z \\cdot F_y = ", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, xCond, $"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
			}
			else
			{
				f.NewEquation("\\phi_b M_n = \\phi_b \\cdot " + S.ToStr(1.6) + " \\cdot S_x \\cdot F_y = ", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, xCond, $"M_f =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr);
			}
			
			f.NewPlainHtml(Explanations.Where);
			//Explanation
			f.AddNewExplanation("\\phi_b =", S.ToStr(ctx.PhiLRFD, ConverterType.Number), null, Explanations.phi, false, true);
			// The Z explanation shows d_s³/6, where d_s is the thread-reduced diameter printed in
			// the nested list.
			var ZExpresion = FormulasBlock.GetNewFormula("Z = \\frac{d_s^3}{6}", Explanations.Where.ToLower());
			var dsValue = FormulasBlock.GetNewExplanation("d_s =", S.ToStr(ctx.AnchorDiamRedByThread, ConverterType.Length), S.LengthUnitStr, Explanations.ds, null, " ", true);
			var comment = Explanations.Z + FormulasBlock.UlWrapper(ZExpresion + FormulasBlock.LiWrapper(FormulasBlock.UlWrapper(dsValue)));
			f.AddNewExplanation("Z =", S.ToStr(ctx.PlasticSectionModulus, ConverterType.Length3), S.Length3UnitStr, comment, true, true);
			f.AddNewExplanation("S_x =", S.ToStr(ctx.ElasticSectionModulus, ConverterType.Length3), S.Length3UnitStr, Explanations.Sx, false, true);
			f.AddNewExplanation("F_y =", S.ToStr(ctx.ConnectorFy, ConverterType.Stress), S.StressUnitStr, Explanations.Fy, false, true);
			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Fomula for standoff interaction tension-shear-bending-compression for Steel
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandoffSteelLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// The comparison runs the other way here: a utilization of 1 or less shows "<="
			// against the fixed 1 on the right.
			string feTerm = ctx.InteractionTensionShearSteel <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			// A positive force means tension; zero or negative is shown with the compression
			// descriptions, and P_n prints the matching resistance.
			string feDescr = ctx.BoltTensionForce > 0 ? Explanations.Nt : Explanations.NfStandoff;
			string feResDescr = ctx.BoltTensionForce > 0 ? Explanations.Tr : Explanations.compRes;
			FormulasBlock f = new FormulasBlock();

			f.NewHeader(Explanations.StandoffInteraction, S.GetCodeReferenceString("Anchor_InteractionSteel"));
			// The right side prints only the number 1, with no label or unit.
			f.NewEquation("\\frac{N}{P_n} + \\frac{M}{M_n} =", S.ToStr(ctx.InteractionTensionShearSteel, ConverterType.Number), null, feTerm, null, S.ToStr(1));

			f.NewPlainHtml(Explanations.Where);
			//Explanation
			f.AddNewExplanation("N =", S.ToStr(ctx.BoltTensionForce, ConverterType.Force), S.ForceUnitStr, feDescr, false, true);
			// N is printed with its sign, unlike the compression block, which takes the absolute
			// value. P_n switches to CompressionResistance whenever the force is 0 or less.
			f.AddNewExplanation("P_n =", S.ToStr(ctx.BoltTensionForce > 0 ? ctx.BoltTensionResistance : ctx.CompressionResistance, ConverterType.Force), S.ForceUnitStr, feResDescr, false, true);
			f.AddNewExplanation("M =", S.ToStr(ctx.BoltMomentForce, ConverterType.Moment), S.MomentUnitStr, Explanations.Mf, false, true);
			f.AddNewExplanation("M_n =", S.ToStr(ctx.MomentResistance, ConverterType.Moment), S.MomentUnitStr, Explanations.Mr, false, true);
			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Fomula for standoff interaction tension-shear-bending-compression for Concrete
		/// </summary>
		/// <param name="ctx"></param>
		/// <param name="S"></param>
		/// <returns></returns>
		public string GetStandoffConcreteLinearInteractionFormula(BoltCheckResData ctx, IFormulaStringUtil S)
		{
			// As in the steel interaction, a value of 1 or less shows "<=".
			string xCond = ctx.InteractionTensionShearConcrete <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

			FormulasBlock f = new FormulasBlock();
			f.NewHeader(Explanations.StandoffInteractionConcreteAISC, S.GetCodeReferenceString("Anchor_InteractionConcrete"));
			// The 5/3 exponents appear only in the label; the printed result is the precomputed
			// InteractionTensionShearConcrete.
			f.NewEquation("(\\frac{V}{min(\\phi V_{cbg}, \\phi V_{cp}})^{5/3} + (\\frac{F_t}{min(\\phi N_{cbg}, \\phi N_p, \\phi N_{sb}})^{5/3} =", S.ToStr(ctx.InteractionTensionShearConcrete, ConverterType.Number), null, xCond, null, S.ToStr(1));

			f.NewPlainHtml(Explanations.Where);
			//Explanation
			f.AddNewExplanation("\\beta_{N,cbg} =", UtilToPerc(ctx.UnityCheckConeTensionRes), "%", Explanations.CrtBreakoutTens, false, true);
			f.AddNewExplanation("\\beta_{N,pn} =", UtilToPerc(ctx.UnityCheckConcretePullOutRes), "%", Explanations.CrtPullout, false, true);
			f.AddNewExplanation("\\beta_{N,sb} =", UtilToPerc(ctx.UnityCheckConcreteEdgefailureRes), "%", Explanations.CrtSidefaceBlowout, false, true);
			f.AddNewExplanation("\\beta_{V,cbg} =", UtilToPerc(ctx.UnityCheckConcreteShearBreakOutRes), "%", Explanations.CrtBreakoutShear, false, true);
			f.AddNewExplanation("\\beta_{V,cp} =", UtilToPerc(ctx.UnityCheckPryOutfailureResistanceRes), "%", Explanations.CrtPryout, false, true);

			f.GetExplanations();
			f.NewBlankLine(1);
			return f.GetFormulasBlock();
		}

		/// <summary>
		/// Converts a utilization ratio to a whole-number percentage string, without the sign.
		/// </summary>
		private string UtilToPerc(double value)
		{
			// The value is multiplied by 100, rounded to zero decimals with Math.Round's default
			// midpoint-to-even rule, and its absolute value is taken. For example, 0.847 gives
			// "85", -0.123 gives "12", and 0.125 gives 12.5, which rounds to "12".
			var res = (Math.Abs(Math.Round(value * 100, 0))).ToString();
			return res;
		}
	}
}
