/*
 * Builds report blocks for one plate check result: the yield strength reduction message for
 * high-strength hollow sections and the step-by-step temperature derivation for unprotected steel
 * in fire. The constructor stores the result, the number formatter and the resource provider. Each
 * public method only reads them, fills a fresh FormulasBlock and returns its rendered text, so
 * calls can come in any order and be repeated. Both public methods throw NotImplementedException
 * for inputs they do not cover: an unexpected reduction factor or an unknown fire temperature data
 * type.
 */
using CodeReferencesHelper = PrideZa.ConnectionBasicTypes.Check.Formulas.CodeReferencesHelper;
using System;
using System.Text;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.ConnectionCalculator.FireDesign;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations.Explanations;

namespace PrideZa.Connections.Report.FormulaHelpers;

public class CommonFormulasBuilderPlate
{
	/// <summary>
	/// Assigned only in the constructor and read afterwards; nothing in this class changes it.
	/// </summary>
	private PlateCheckResData results;

	private IFormulaStringUtil formulasGenerator;

	private IExplanationsResourceProvider explanationsResourceProvider;

	public CommonFormulasBuilderPlate(PlateCheckResData results, IFormulaStringUtil formulasGenerator, IExplanationsResourceProvider explanationsResourceProvider)
	{
		this.results = results;
		this.formulasGenerator = formulasGenerator;
		this.explanationsResourceProvider = explanationsResourceProvider;
	}

	/// <summary>
	/// All three candidate sentences are formatted before the branch, although each path uses only
	/// some of them.
	/// </summary>
	public string GetWarningMessageForHighStrengthHSS()
	{
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(explanationsResourceProvider.GetString("HollowSectionReduction"));
		string hollowSectionReductionPRESTANDARD = CodeReferencesHelper.GetHollowSectionReductionPRESTANDARD();
		string reductionFactorStr = formulasGenerator.ToStr(results.Cf, ConverterType.Const);
		string yieldStrengthStr = formulasGenerator.ToStr(results.MaterialFyWithoutReduction, ConverterType.Stress) + " " + formulasGenerator.StressUnitStr;
		// The same 7E+08 limit that the branch below compares against, run through the stress
		// converter so it shows in the report's stress unit.
		string yieldStrengthLimitStr = formulasGenerator.ToStr(7E+08, ConverterType.Stress) + " " + formulasGenerator.StressUnitStr;
		string shouldNotExceedText = string.Format(explanationsResourceProvider.GetString("DueToLimitedStrengthAndDuctilityHSSYieldStrengthShouldNotExceed"), hollowSectionReductionPRESTANDARD, yieldStrengthLimitStr);
		string reducedByFactorText = string.Format(explanationsResourceProvider.GetString("YieldStrengthIsReducedByFactor"), yieldStrengthStr, reductionFactorStr);
		string reducedDueToLimitedStrengthText = string.Format(explanationsResourceProvider.GetString("DueToLimitedStrengthAndDuctilityHSSYieldStrengthIsReducedByFactor"), hollowSectionReductionPRESTANDARD, yieldStrengthStr, reductionFactorStr);
		StringBuilder stringBuilder = new StringBuilder();
		double cf = results.Cf;
		// Cf must exactly equal one of the three literals, since the test uses double equality;
		// any other value, including 0, throws. Example: Cf 0.86 with an unreduced fy at or below
		// the limit gives "Information: " plus the reduced-by-factor sentence.
		if (cf == 0.9 || cf == 0.86 || cf == 0.8)
		{
			// A value equal to the limit still counts as allowed; only a value strictly above it
			// takes the error path.
			if (results.MaterialFyWithoutReduction <= 7E+08)
			{
				stringBuilder.Append(explanationsResourceProvider.GetString("Information") + ": ");
				stringBuilder.Append(reducedDueToLimitedStrengthText);
			}
			else
			{
				// The error text is the not-exceed sentence, the reduced-by-factor sentence and
				// the prohibition sentence, joined by single spaces.
				stringBuilder.Append(explanationsResourceProvider.GetString("Error") + ": ");
				stringBuilder.Append(shouldNotExceedText);
				stringBuilder.Append(" " + reducedByFactorText);
				stringBuilder.Append(" " + explanationsResourceProvider.GetString("CodesProhibitVeryHighStrengthSteelForHSS"));
			}
		}
		else
		{
			throw new NotImplementedException();
		}
		// Emitted as a div in the explanations part, with math signs left on.
		formulasBlock.NewPlainHtml(stringBuilder.ToString(), switchOffMathSigns: false, EquationPart.Explanations, "div");
		formulasBlock.NewBlankLine(1);
		return formulasBlock.GetFormulasBlock();
	}

	/// <summary>
	/// Chooses by the runtime type of FireTemperatureCalculationData. Protected data yields an
	/// empty string and no block; any other type, or null, fails both tests and throws.
	/// </summary>
	public string GetFireTemperatureCalculationFormula()
	{
		if (results.FireTemperatureCalculationData is FireTemperatureCalculationDataENUnprotected)
		{
			return GetFireTemperatureCalculationFormulaENUnprotected();
		}
		if (results.FireTemperatureCalculationData is FireTemperatureCalculationDataENProtected)
		{
			return string.Empty;
		}
		throw new NotImplementedException();
	}

	private string GetFireTemperatureCalculationFormulaENUnprotected()
	{
		// The null guard repeats the type test with an as-cast, so the method returns an empty
		// string instead of throwing if the data is not unprotected.
		FireTemperatureCalculationDataENUnprotected fireTemperatureCalculationDataENUnprotected = results.FireTemperatureCalculationData as FireTemperatureCalculationDataENUnprotected;
		if (fireTemperatureCalculationDataENUnprotected == null)
		{
			return string.Empty;
		}
		string header = explanationsResourceProvider.GetString("SteelTemperature") + " - " + explanationsResourceProvider.GetString("UnprotectedInternalSteelwork");
		string ruleText = CodeReferencesHelper.GetUnprotectedInternalSteelwork();
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(header, ruleText);
		// The first equation shows the final temperature as the value of the whole incremental
		// sum. The second shows the increment formula with no value or unit.
		formulasBlock.NewEquation("\\theta_{a} = \\theta_{a,init} + \\sum \\Delta \\theta_{a,t} = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.FireTemperature, ConverterType.Temperature), formulasGenerator.TemperatureUnitStr, false);
		formulasBlock.NewEquation("\\Delta \\theta_{a,t} = k_{sh} \\frac { A_{m} / V } { c_{a} \\rho_{a} } h_{net} \\Delta t", string.Empty, string.Empty);
		formulasBlock.NewPlainHtml(Explanations.Where, switchOffMathSigns: false, EquationPart.Explanations, "span");
		formulasBlock.AddNewExplanation("\\theta_{a,init} = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.InitTemperature, ConverterType.Temperature), formulasGenerator.TemperatureUnitStr, explanationsResourceProvider.GetString("InitialTemperature"));
		// Quantities that change during the fire get no value, only the "(varies in time)" suffix;
		// the same holds for c_a and h_net below.
		formulasBlock.AddNewExplanation("\\Delta \\theta_{a,t}", string.Empty, null, explanationsResourceProvider.GetString("IncreaseOfTemperature") + " " + GetNoteVariesInTime(explanationsResourceProvider));
		formulasBlock.AddNewExplanation("k_{sh} = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.ShadowEffectCorrectionFactor, ConverterType.Const), null, explanationsResourceProvider.GetString("CorrectionFactorShadowEffect"));
		// The section factor's unit is built as "1/" followed by the geometry length unit.
		formulasBlock.AddNewExplanation("A_{m} / V = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.SectionFactor, ConverterType.SectionFactor), "1/" + formulasGenerator.GeometryLengthUnitStr, explanationsResourceProvider.GetString("SectionFactorUnprotectedSteel"));
		formulasBlock.AddNewExplanation("c_{a}", string.Empty, null, explanationsResourceProvider.GetString("SpecificHeatOfSteel") + " " + GetNoteVariesInTime(explanationsResourceProvider));
		// Formatted with ConverterType.None and labelled with the mass-per-volume unit string.
		formulasBlock.AddNewExplanation("\\rho_{a} = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.UnitMass, ConverterType.None), formulasGenerator.MassToVolumeUnitStr, Explanations.UnitMass);
		formulasBlock.AddNewExplanation("h_{net}", string.Empty, null, explanationsResourceProvider.GetString("NetHeatFluxPerUnitAreaDesignValue") + " " + GetNoteVariesInTime(explanationsResourceProvider));
		formulasBlock.AddNewExplanation("\\Delta t = ", formulasGenerator.ToStr(fireTemperatureCalculationDataENUnprotected.TimeInterval, ConverterType.Time), formulasGenerator.ShortTimeUnitStr, explanationsResourceProvider.GetString("TimeInterval"));
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine(1);
		return formulasBlock.GetFormulasBlock();
	}

	/// <summary>
	/// Wraps the translated text in parentheses so it can be added after an explanation sentence.
	/// </summary>
	private static string GetNoteVariesInTime(IExplanationsResourceProvider explanationsResourceProvider)
	{
		return "(" + explanationsResourceProvider.GetString("VariesInTime") + ")";
	}
}
