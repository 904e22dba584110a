/*
 * Builds the HTML calculation report for a weld check to EN 1993 from a WeldCheckResData result.
 * GetFormulas validates the input and handles butt welds with a single fixed description.
 * Otherwise it appends a resistance-check block and a utilization block to a TexGenerator, plus a
 * detailing message when detailing fails. Both blocks branch on FireDesign, and the resistance
 * block also branches on IsHorizontalTying, to pick the formula text and labels. In fire design
 * both use FireResistanceHelpCheckShowing2Values to split each stored resistance into an ambient
 * value and a fire value.
 */
using ConModeler.ConnectionPlugIn;
using ConModeler.IdeaCom;
using ConModeler.Report;
using SyneLin.Connections.Data;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using System;

namespace PrideZa.Connections.Report.Formulas.EN;

/// <summary>
/// Formulas generator that produce formulas for weld checks for Eurocode applicable comppnents
/// </summary>
public class WeldFormulasEN: Connections.PresentationLogic.Formulas.FormulasGenerator
{
	#region Private Fields

	/// <summary>
	/// Supplies the butt-weld descriptions, the detailing message text and the "Where" caption of
	/// the utilization block.
	/// </summary>
	private IExplanationsResourceProvider explanationsProvider;

	/// <summary>
	/// Supplies the block headers and the label text next to each explained symbol.
	/// </summary>
	private ICheckResultDetailsResourceProvider resultsProvider;

	#endregion Private Fields

	#region Public Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="WeldFormulasEN"/> class.
	/// </summary>
	/// <param name="explanationsResourceProvider">The explanations resource provider.</param>
	/// <param name="checkResultDetailsResourceProvider">The check result details resource provider.</param>
	public WeldFormulasEN(IExplanationsResourceProvider explanationsResourceProvider, ICheckResultDetailsResourceProvider checkResultDetailsResourceProvider)
	{
		// Both providers are stored as given, with no null check, so a null provider fails only
		// when a report is first generated.
		this.explanationsProvider = explanationsResourceProvider;
		this.resultsProvider = checkResultDetailsResourceProvider;
	}

	#endregion Public Constructors

	#region Private Methods

	/// <summary>
	/// Gets the weld resistance formulas_ eq_ art4532_41.
	/// </summary>
	/// <param name="ctx">The CTX.</param>
	/// <returns></returns>
	private string GetWeldResistanceFormulas_Eq_Art4532_41(WeldCheckResData ctx)
	{
		// Parts are appended in call order, and the finished text is read with GetFormulasBlock at
		// the end.
		FormulasBlock formulasBlock = new FormulasBlock();

		// Stud-and-plate welds return before any header is written, so their report has no
		// resistance block.
		if (ctx.WeldType2 == WeldTypeCode.WeldedStudAndPlate)
		{
			return string.Empty;
		}
		if (ctx.FireDesign)
		{
			// Only the clause reference in the header depends on FireDesign; the header text is
			// the same in both branches.
			formulasBlock.NewHeader(resultsProvider.GetString("WeldCheck"), "EN 1993-1-2 – Cl. D.2");
		}
		else
		{
			formulasBlock.NewHeader(resultsProvider.GetString("WeldCheck"), "EN 1993-1-8 – Cl. 4.5.3.2");
		}

		// sigma_w_Ed ? resistance

		var x = ctx.MaxEquivalentStress / ctx.EquivalentStressResistance <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");
		// Relation symbols are placed between resistance on the left and effect on the right, so a
		// ratio at or below 1 shows ">=". Example: σw,Ed 250 against 360 gives 0.69, so ">=" is
		// shown; 400 against 360 gives "<".
		var y = Math.Abs(ctx.SigmaPerpendicularMax) / ctx.SigmaPerpendicularResistance <= 1 ? FormulasBlock.GetHTMLRel(">=") : FormulasBlock.GetHTMLRel("<");

		// σw.ed
		if (ctx.FireDesign)
		{
			// In fire design the left side is labelled as the smaller of the ambient and fire
			// resistances, and the stored EquivalentStressResistance is printed as that minimum.
			formulasBlock.NewEquation(@"\mathrm{min \{\sigma_{w,Rd}, \sigma_{t,w,Rd}\}} = ", ToStr(ctx.EquivalentStressResistance), StressUnitStr, x, @"\sigma_{w,Ed} = [\sigma_{\perp}^2 + 3 (\tau_{\perp}^2 + \tau_{\parallel}^2)]^{0.5} = ", ToStr(ctx.MaxEquivalentStress), StressUnitStr);
		}
		else if (ctx.IsHorizontalTying)
		{
			// Horizontal tying prints γMu in place of γM2; only the label changes, the value is
			// still the stored resistance.
			formulasBlock.NewEquation(@"\sigma_{w,Rd} = f_u / (\beta_w \gamma_{Mu}) = ", ToStr(ctx.EquivalentStressResistance), StressUnitStr, x, @"\sigma_{w,Ed} = [\sigma_{\perp}^2 + 3 (\tau_{\perp}^2 + \tau_{\parallel}^2)]^{0.5} = ", ToStr(ctx.MaxEquivalentStress), StressUnitStr);
		}
		else
		{
			formulasBlock.NewEquation(@"\sigma_{w,Rd} = f_u / (\beta_w \gamma_{M2}) = ", ToStr(ctx.EquivalentStressResistance), StressUnitStr, x, @"\sigma_{w,Ed} = [\sigma_{\perp}^2 + 3 (\tau_{\perp}^2 + \tau_{\parallel}^2)]^{0.5} = ", ToStr(ctx.MaxEquivalentStress), StressUnitStr);
		}

		// σ⟂.ed
		if (ctx.FireDesign)
		{
			formulasBlock.NewEquation(@"\mathrm{min \{\sigma_{\perp,Rd}, \sigma_{t,\perp,Rd}\}} = ", ToStr(ctx.SigmaPerpendicularResistance), StressUnitStr, y, @"|\sigma_{\perp}| =", ToStr(Math.Abs(ctx.SigmaPerpendicularMax)), StressUnitStr);
		}
		else if (ctx.IsHorizontalTying)
		{
			// The 0.9 factor is formatted with ToStr and joined into the LaTeX string, while the
			// resistance itself comes precomputed from ctx.
			formulasBlock.NewEquation(@"\sigma_{\perp,Rd} = " + ToStr(0.9, true) + @"\space f_u\space /\space \gamma_{Mu}\space = ", ToStr(ctx.SigmaPerpendicularResistance), StressUnitStr, y, @"|\sigma_{\perp}| =", ToStr(Math.Abs(ctx.SigmaPerpendicularMax)), StressUnitStr);
		}
		else
		{
			formulasBlock.NewEquation(@"\sigma_{\perp,Rd} = " + ToStr(0.9, true) + @"\space f_u\space /\space \gamma_{M2}\space = ", ToStr(ctx.SigmaPerpendicularResistance), StressUnitStr, y, @"|\sigma_{\perp}| =", ToStr(Math.Abs(ctx.SigmaPerpendicularMax)), StressUnitStr);
		}

		// explanation
		double resistanceEpsEqvlnt = default;
		// These start at zero and are filled by the helper below; outside fire design they are
		// computed but not printed.
		double resistanceFireEqvlnt = default;
		double resistanceEpsPerpen = default;
		double resistanceFirePerpen = default;
		FireResistanceHelpCheckShowing2Values(ref resistanceEpsEqvlnt, ref resistanceFireEqvlnt, ref resistanceEpsPerpen, ref resistanceFirePerpen, ctx);
		// The explanation list starts with the "Where" caption; every AddNewExplanation after it
		// adds a symbol, a value, a unit and a label.
		formulasBlock.NewPlainHtml(resultsProvider.GetString("Where"), false, EquationPart.Explanation, "span");
		if (ctx.FireDesign)
		{
			// These two rows show the ambient resistances recovered by the helper, so the reader
			// sees both sides of the minimum used above.
			formulasBlock.AddNewExplanation(@"\sigma_{w,Rd} = f_u / (\beta_w \gamma_{M2}) = ", ToStr(resistanceEpsEqvlnt), StressUnitStr, resultsProvider.GetString("WeldEquivalentStressResistance"));
			formulasBlock.AddNewExplanation(@"\sigma_{\perp,Rd} = " + ToStr(0.9, true) + @"\space f_u\space /\space \gamma_{M2}\space = ", ToStr(resistanceEpsPerpen), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicularResistance"));
		}
		formulasBlock.AddNewExplanation(@"f_u = ", ToStr(ctx.Fuw), StressUnitStr, resultsProvider.GetString("f_u"));
		formulasBlock.AddNewExplanation(@"\beta_w = ", ToStr(ctx.BetaW, ConverterType.UnityCheckConverter), null, resultsProvider.GetString("betaW"));
		if (ctx.IsHorizontalTying)
		{
			// Under the γMu label the value printed is still ctx.GammaM2.
			formulasBlock.AddNewExplanation(@"\gamma_{Mu} = ", ToStr(ctx.GammaM2, ConverterType.UnityCheckConverter), null, resultsProvider.GetString("SafetyFactorHt"));
		}
		else
		{
			formulasBlock.AddNewExplanation(@"\gamma_{M2} = ", ToStr(ctx.GammaM2, ConverterType.UnityCheckConverter), null, resultsProvider.GetString("SafetyFactor"));
		}
		if (ctx.FireDesign)
		{
			// Each fire resistance is printed with its derivation from the ambient value through
			// kwθ·γM2/γM,fi.
			formulasBlock.AddNewExplanation(@"\sigma_{t,w,Rd} = \sigma_{w,Rd} \space k_{w \theta} \frac{ \gamma_{M2}}{ \gamma_{M,fi}} = ", ToStr(resistanceFireEqvlnt), StressUnitStr, resultsProvider.GetString("WeldEquivalentStressResistanceFire"));
			formulasBlock.AddNewExplanation(@"\sigma_{t,\perp,Rd} = \sigma_{\perp,Rd} \space k_{w \theta} \frac{ \gamma_{M2}}{ \gamma_{M,fi}} = ", ToStr(resistanceFirePerpen), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicularResistanceFire"));
			formulasBlock.AddNewExplanation(@"k_{w \theta} = ", ToStr(ctx.kwTheta, ConverterType.UnityCheckConverter), null, resultsProvider.GetString("kwTheta"));
			formulasBlock.AddNewExplanation(@"\gamma_{M,fi} = ", ToStr(ctx.GammaMfi, ConverterType.UnityCheckConverter), null, resultsProvider.GetString("SafetyFactorFire"));
		}
		// GetExplanations and NewBlankLine run after all explanation rows and before the block is
		// read, in the same order as in Eq_Intrc_Ut_Weld.
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	/// <summary>
	/// Treats each stored resistance as the smaller of the ambient and fire values and rebuilds the
	/// other from f = kwTheta·GammaM2/GammaMfi. The outputs are set in place through ref
	/// parameters.
	/// </summary>
	private static void FireResistanceHelpCheckShowing2Values(ref double resistanceEpsEqvlnt, ref double resistanceFireEqvlnt, ref double resistanceEpsPerpen, ref double resistanceFirePerpen, WeldCheckResData ctx)
	{
		// When f ≤ 1, the fire value is the smaller one, so the stored value is the fire value and
		// ambient = stored / f. Example: kwTheta 0.6, GammaM2 1.25, GammaMfi 1.0 give f = 0.75, so
		// 300 stored becomes 400 ambient and 300 fire.
		if (ctx.kwTheta * ctx.GammaM2 / ctx.GammaMfi <= 1)
		{
			resistanceEpsEqvlnt = ctx.EquivalentStressResistance / (ctx.kwTheta * ctx.GammaM2 / ctx.GammaMfi);
			resistanceFireEqvlnt = ctx.EquivalentStressResistance;
			resistanceEpsPerpen = ctx.SigmaPerpendicularResistance / (ctx.kwTheta * ctx.GammaM2 / ctx.GammaMfi);
			resistanceFirePerpen = ctx.SigmaPerpendicularResistance;
		}
		else
		{
			// When f > 1, the stored value is the ambient one and fire = stored · f. Example: f =
			// 1.2 and 300 stored give 300 ambient and 360 fire.
			resistanceEpsEqvlnt = ctx.EquivalentStressResistance;
			resistanceFireEqvlnt = ctx.EquivalentStressResistance * (ctx.kwTheta * ctx.GammaM2 / ctx.GammaMfi);
			resistanceEpsPerpen = ctx.SigmaPerpendicularResistance;
			resistanceFirePerpen = ctx.SigmaPerpendicularResistance * (ctx.kwTheta * ctx.GammaM2 / ctx.GammaMfi);
		}
	}

	/// <summary>
	/// Gets the Eq_Intrc formulas CB05 EN.
	/// </summary>
	/// <param name="ctx">The CTX.</param>
	/// <returns></returns>
	private string Eq_Intrc_Ut_Weld(WeldCheckResData ctx)
	{
		// The overall relation is "<=" only when both the equivalent-stress ratio and the
		// perpendicular-stress ratio are at most 1; either ratio above 1 gives ">".
		// UnityCheckStress is printed as given and compared against 1.
		var relation = ctx.MaxEquivalentStress / ctx.EquivalentStressResistance <= 1 && Math.Abs(ctx.SigmaPerpendicularMax) / ctx.SigmaPerpendicularResistance <= 1 ? FormulasBlock.GetHTMLRel("<=") : FormulasBlock.GetHTMLRel(">");

		var formulasBlock = new FormulasBlock();
		var vpConverter = new CI.Common.UnitConverters.CheckValueConverter();
		formulasBlock.NewHeader(resultsProvider.GetString("UtilStress"), null);

		if (ctx.FireDesign)
		{
			double resistanceEpsEqvlnt = default;
			double resistanceFireEqvlnt = default;
			double resistanceEpsPerpen = default;
			double resistanceFirePerpen = default;
			// Same split as in the resistance block, so both blocks print matching ambient and
			// fire values.
			FireResistanceHelpCheckShowing2Values(ref resistanceEpsEqvlnt, ref resistanceFireEqvlnt, ref resistanceEpsPerpen, ref resistanceFirePerpen, ctx);

			// Both denominators are labelled as minima of ambient and fire resistance, matching
			// the stored values the helper treats as the minimum.
			formulasBlock.NewEquation(@"U_t = \max (\frac{\sigma_{w,Ed}}{\mathrm{ min \{\sigma_{ w,Rd}, \sigma_{ t,w,Rd}\} }}\space ;\space \frac{|\sigma_{\perp}|}{\mathrm{ min \{\sigma_{ \perp,Rd}, \sigma_{ t,\perp,Rd}\} }}) = ", ToStr(ctx.UnityCheckStress, ConverterType.UnityCheckConverter), null, relation, null, ToStr(1, true), null);

			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), false, EquationPart.Explanation, "span");
			formulasBlock.AddNewExplanation(@"\sigma_{w,Ed} =", ToStr(ctx.MaxEquivalentStress), StressUnitStr, resultsProvider.GetString("WeldEquivalentStress"));
			formulasBlock.AddNewExplanation(@"\sigma_{w,Rd} =", ToStr(resistanceEpsEqvlnt), StressUnitStr, resultsProvider.GetString("WeldEquivalentStressResistance"));
			formulasBlock.AddNewExplanation(@"\sigma_{t,w,Rd} =", ToStr(resistanceFireEqvlnt), StressUnitStr, resultsProvider.GetString("WeldEquivalentStressResistance"));
			// σ⊥ is listed with its sign here, while the utilization formula above uses its
			// absolute value.
			formulasBlock.AddNewExplanation(@"\sigma_{\perp} =", ToStr(ctx.SigmaPerpendicularMax), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicular"));
			formulasBlock.AddNewExplanation(@"\sigma_{\perp,Rd} =", ToStr(resistanceEpsPerpen), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicularResistance"));
			formulasBlock.AddNewExplanation(@"\sigma_{t,\perp,Rd} =", ToStr(resistanceFirePerpen), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicularResistance"));
		}
		else
		{
			// formulas
			formulasBlock.NewEquation(@"U_t = \max (\frac{\sigma_{w,Ed}}{\sigma_{w,Rd}}\space ;\space \frac{|\sigma_{\perp}|}{\sigma_{\perp,Rd}}) = ", ToStr(ctx.UnityCheckStress, ConverterType.UnityCheckConverter), null, relation, null, ToStr(1, true), null);

			// exlanation
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), false, EquationPart.Explanation, "span");
			formulasBlock.AddNewExplanation(@"\sigma_{w,Ed} =", ToStr(ctx.MaxEquivalentStress), StressUnitStr, resultsProvider.GetString("WeldEquivalentStress"));
			formulasBlock.AddNewExplanation(@"\sigma_{w,Rd} =", ToStr(ctx.EquivalentStressResistance), StressUnitStr, resultsProvider.GetString("WeldEquivalentStressResistance"));
			formulasBlock.AddNewExplanation(@"\sigma_{\perp} =", ToStr(ctx.SigmaPerpendicularMax), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicular"));
			formulasBlock.AddNewExplanation(@"\sigma_{\perp,Rd} =", ToStr(ctx.SigmaPerpendicularResistance), StressUnitStr, resultsProvider.GetString("WeldSigmaPerpendicularResistance"));
		}
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	#endregion Private Methods

	#region Public Methods

	/// <summary>
	/// Gets the formulas.
	/// </summary>
	/// <param name="results">The results.</param>
	/// <returns></returns>
	/// <exception cref="ArgumentException">Expected WeldCheckResData - results</exception>
	public override string GetFormulas(IBaseCheckResData results)
	{
		// Any other result type, including null, is rejected with an ArgumentException.
		var ctx = results as WeldCheckResData;
		if (ctx == null)
		{
			throw new ArgumentException("Expected WeldCheckResData", nameof(results));
		}

		var formulasGenerator = new TexGenerator();

		// Butt welds get only a fixed description and return at once; the weld that may fail is
		// tested first, so it wins when both flags are set.
		if (ctx.IsButtWeldThatMayFail)
		{
			formulasGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldThatMayFailFormulaInfo(explanationsProvider));
			return formulasGenerator.GetHtmlContent();
		}

		if (ctx.IsButtWeld)
		{
			formulasGenerator.AddCalculationDescription(CommonFormulas.GetButtWeldFormulaInfo(explanationsProvider));
			return formulasGenerator.GetHtmlContent();
		}

		// In the stud-and-plate case this is an empty string, not null, so it is still passed to
		// AddCalculationDescription.
		var tmp = GetWeldResistanceFormulas_Eq_Art4532_41(ctx);
		if (tmp != null)
		{
			formulasGenerator.AddCalculationDescription(tmp);
		}

		// The utilization block follows the resistance block, so the report shows resistances
		// before the unity check that uses them.
		tmp = Eq_Intrc_Ut_Weld(ctx);
		if (tmp != null)
		{
			formulasGenerator.AddCalculationDescription(tmp);
		}

		// A detailing message is added only when detailing failed and there are detailing checks
		// to report.
		if (!ctx.IsDetailingStatusOK && ctx.DetailingChecksWeld != null)
		{
			formulasGenerator.AddCalculationDescription(DetailingMessageFactory.GenerateDetailingMessage(ctx, InitializeDetailingCodeReference(), explanationsProvider));
		}

		return formulasGenerator.GetHtmlContent();
	}

	#endregion Public Methods
}
