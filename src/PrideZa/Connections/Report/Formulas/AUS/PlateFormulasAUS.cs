/*
 * Builds the HTML formula section of a plate check report for the Australian design path, adding
 * one block of design values per result. GetFormulas requires a PlateCheckResData and may first
 * add a high-strength warning from CommonFormulasBuilderPlate. It then adds either the fire block
 * or the ambient yield-strength block, never both. Each block fills a new FormulasBlock in a fixed
 * order: header, equation, "Where" text, explanations queued with AddNewExplanation and emitted by
 * GetExplanations, then a blank line, before GetFormulasBlock returns the text. All localized
 * labels come from the injected explanations provider.
 */
using System;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Providers.FormulasComplexTypes;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Formulas.AUS;

public class PlateFormulasAUS : FormulasGenerator
{
	private readonly IExplanationsResourceProvider _explanationsResourceProvider;
	public PlateFormulasAUS(IExplanationsResourceProvider explanationsResourceProvider)
	{
		_explanationsResourceProvider = explanationsResourceProvider;
	}

	/// <summary>
	/// Dissipative items show the capacity-design strength as 0.9 phi_om f_y, and others show phi
	/// f_y with the design value; the second Ctx.IsDissipativeItem test keeps the explanation list
	/// matched to the equation that was chosen.
	/// </summary>
	private string GetDesignYieldStrengthFormula(PlateCheckResData Ctx)
	{
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"));
		// The 0.9 multiplies phi_om in the dissipative equation, and the phi_om explanation divides
		// OverstrengthFactor by it, so the printed product equals OverstrengthFactor. Example:
		// OverstrengthFactor 1.35 prints phi_om = 1.5. Change both uses together.
		double phiOmMultiplier = 0.9;
		if (Ctx.IsDissipativeItem)
		{
			formulasBlock.NewEquation("" + ToStr(phiOmMultiplier, true) + "\\phi_{om} f_{y} = ", ToStr(Ctx.MaterialFyForCapacityDesign, ConverterType.Stress), StressUnitStr);
		}
		else
		{
			formulasBlock.NewEquation("\\phi f_{y} = ", ToStr(Ctx.MaterialDesignFy, ConverterType.Stress), StressUnitStr);
		}
		formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("f_{y} = ", ToStr(Ctx.MaterialFy, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
		if (Ctx.IsDissipativeItem)
		{
			formulasBlock.AddNewExplanation("\\phi_{om} = ", ToStr(Ctx.OverstrengthFactor / phiOmMultiplier, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("OverstrengthFactor"));
		}
		else
		{
			formulasBlock.AddNewExplanation("\\phi = ", ToStr(Ctx.MaterialSafetyFactor, ConverterType.VLCF), null, GetExplanationWithCodeReference(_explanationsResourceProvider.GetString("CapacityFactor"), "CapacityFactor", _explanationsResourceProvider.GetString("Table")));
		}
		// Called after every AddNewExplanation, the same order used by each block in these
		// reports, so the queued explanations land between the "Where" text and the blank line.
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	private string GetDesignValuesFormulasForFire(PlateCheckResData Ctx)
	{
		// In fire analysis MaterialFy already holds the reduced f_y(T), so dividing by k_y
		// recovers the ambient f_y. Example: MaterialFy 250 and k_y 0.5 give ambientFy 500, and
		// with k_p 0.3 the f_p(T) line prints 150. This expects a nonzero ReductionFactorKyTheta.
		double ambientFy = Ctx.MaterialFy / Ctx.ReductionFactorKyTheta;
		FormulasBlock formulasBlock = new FormulasBlock();
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"));
		formulasBlock.NewEquation("\\phi f_{y}(T) = ", ToStr(Ctx.MaterialDesignFy, ConverterType.Stress), StressUnitStr);
		formulasBlock.NewEquation("\\phi f_{p}(T) = ", ToStr(Ctx.ProportionalLimit, ConverterType.Stress), StressUnitStr);
		formulasBlock.NewHeader(_explanationsResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"));
		// Printed directly because MaterialFy already includes k_y, while the f_p(T) line below is
		// rebuilt from ambientFy rather than taken from ProportionalLimit.
		formulasBlock.NewEquation("f_{y}(T) = k_{y} f_{y} = ", ToStr(Ctx.MaterialFy, ConverterType.Stress), StressUnitStr);
		formulasBlock.NewEquation("f_{p}(T) = k_{p} f_{y} = ", ToStr(Ctx.ReductionFactorKpTheta * ambientFy, ConverterType.Stress), StressUnitStr);
		formulasBlock.NewEquation("E(T) = k_{E} {E} = ", ToStr(Ctx.SlopeOfLinearElasticRange, ConverterType.Stress), StressUnitStr);
		formulasBlock.NewPlainHtml(_explanationsResourceProvider.GetString("Where"));
		formulasBlock.AddNewExplanation("f_{y} = ", ToStr(ambientFy, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
		formulasBlock.AddNewExplanation("E = ", ToStr(Ctx.MaterialModulusOfElasticity, ConverterType.Stress), StressUnitStr, _explanationsResourceProvider.GetString("ModulusOfElasticity"));
		formulasBlock.AddNewExplanation("k_{y} = ", ToStr(Ctx.ReductionFactorKyTheta, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("ReductionFactorForYieldStrength"));
		formulasBlock.AddNewExplanation("k_{p} = ", ToStr(Ctx.ReductionFactorKpTheta, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("ReductionFactorForProportionalLimit"));
		formulasBlock.AddNewExplanation("k_{E} = ", ToStr(Ctx.ReductionFactorKETheta, ConverterType.VLCF), null, _explanationsResourceProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
		formulasBlock.AddNewExplanation("\\phi = ", ToStr(Ctx.MaterialSafetyFactor, ConverterType.VLCF), null, GetExplanationWithCodeReference(_explanationsResourceProvider.GetString("CapacityFactor"), "CapacityFactor", _explanationsResourceProvider.GetString("Table")));
		formulasBlock.GetExplanations();
		formulasBlock.NewBlankLine();
		return formulasBlock.GetFormulasBlock();
	}

	private string GetWarningMessageForHighStrengthHSS(PlateCheckResData Ctx)
	{
		// A new builder is made on each call and given this generator so its numbers use the same
		// formatting.
		CommonFormulasBuilderPlate commonFormulasBuilderPlate = new CommonFormulasBuilderPlate(Ctx, this, _explanationsResourceProvider);
		return commonFormulasBuilderPlate.GetWarningMessageForHighStrengthHSS();
	}

	public override string GetFormulas(IBaseCheckResData results)
	{
		PlateCheckResData plateCheckResData = results as PlateCheckResData;
		if (plateCheckResData == null)
		{
			// Null or any other result type stops the report here.
			throw new ArgumentException("Expected PlateCheckResData", "results");
		}
		TexGenerator texGenerator = new TexGenerator();
		// Added before the design values so the warning comes first in the HTML.
		if (plateCheckResData.IsHSSReduction)
		{
			texGenerator.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(plateCheckResData));
		}
		// The fire block and the ambient block exclude each other, and the ambient path also
		// covers dissipative items.
		if (plateCheckResData.IsAnalysisTypeFIR)
		{
			texGenerator.AddCalculationDescription(GetDesignValuesFormulasForFire(plateCheckResData));
		}
		else
		{
			texGenerator.AddCalculationDescription(GetDesignYieldStrengthFormula(plateCheckResData));
		}
		return texGenerator.GetHtmlContent();
	}
}
