/*
 * Produces the HK design-value section of a plate check in either an ambient or a fire variant.
 * GetFormulas can first add a high-strength HSS warning, then adds exactly one block. For fire
 * analysis it adds elevated-temperature design values and properties; otherwise it adds the design
 * yield strength as the lesser of Y_s/γ_m1 and Y_u/γ_m2. Both blocks print values stored on
 * PlateCheckResData. The fire block is the exception: it derives the ambient yield strength and
 * the proportional limit from the reduction factors.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System;

namespace PrideZa.Connections.Report.Formulas.HK
{
	public class PlateFormulasHK : FormulasGenerator
	{
		private readonly IExplanationsResourceProvider explanationsResourceProvider;

		public PlateFormulasHK(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		private string GetDesignYieldStrengthFormula(PlateCheckResData Ctx)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

			if (Ctx.IsDissipativeItem)
			{
				throw new NotImplementedException();
			}
			// The stored MaterialDesignFy is printed as the result of the min. For example, Y_s =
			// 355, γ_m1 = 1.0, Y_u = 470 and γ_m2 = 1.1 give min(355, 427) = 355 MPa.
			formulasBlock.NewEquation(
					@"\text{min} (\frac {Y_{s}} {\gamma_{m1}} , \frac {Y_{u}} {\gamma_{m2}}) = ",
					ToStr(Ctx.MaterialDesignFy, ConverterType.Stress),
					StressUnitStr,
					false);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			formulasBlock.AddNewExplanation(
					"Y_{s} = ",
					ToStr(Ctx.MaterialFy, ConverterType.Stress),
					StressUnitStr,
					explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
			// Shows the tensile strength without reduction rather than a reduced value.
			formulasBlock.AddNewExplanation(
					"Y_{u} = ",
					ToStr(Ctx.MaterialFuWithoutReduction, ConverterType.Stress),
					StressUnitStr,
					explanationsResourceProvider.GetString("MinimumTensileStrength"));

			// Both safety factor rows share the same explanation text, the "PartialSafetyFactor"
			// reference key and the table label.
			formulasBlock.AddNewExplanation(
				@"\gamma_{m1} = ",
				ToStr(Ctx.MaterialSafetyFactorGammaM1_HKG, ConverterType.Ratio),
				explanation: GetExplanationWithCodeReference(explanationsResourceProvider.GetString("PartialSafetyFactor"), "PartialSafetyFactor", explanationsResourceProvider.GetString("Table")));
			formulasBlock.AddNewExplanation(
				@"\gamma_{m2} = ",
				ToStr(Ctx.MaterialSafetyFactorGammaM2_HKG, ConverterType.Ratio),
				explanation: GetExplanationWithCodeReference(explanationsResourceProvider.GetString("PartialSafetyFactor"), "PartialSafetyFactor", explanationsResourceProvider.GetString("Table")));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}
		private string GetDesignValuesFormulasForFire(PlateCheckResData Ctx)
		{
			// MaterialFy is the value printed as p_y(T) below, so dividing it by k_y gives the
			// ambient Y_s. For example, 248.5 MPa with k_y = 0.7 gives Y_s = 355 MPa.
			var ySteel = Ctx.MaterialFy / Ctx.ReductionFactorKyTheta;

			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("DesignValuesUsedInAnalysis"), null);

			// The two design values come first; a second header then opens the
			// elevated-temperature properties they rest on.
			formulasBlock.NewEquation(
					@"\frac {p_{y}(T)} {\gamma_{m}} = ",
					ToStr(Ctx.MaterialDesignFy, ConverterType.Stress),
					StressUnitStr,
					false);
			formulasBlock.NewEquation(
					@"\frac {p_{p}(T)} {\gamma_{m}} = ",
					ToStr(Ctx.ProportionalLimit, ConverterType.Stress),
					StressUnitStr,
					false);
			formulasBlock.NewHeader(explanationsResourceProvider.GetString("PropertiesAtElevatedTemperaturesSteel"), null);
			formulasBlock.NewEquation(
					"p_{y}(T) = k_{y} Y_{s} = ",
					ToStr(Ctx.MaterialFy, ConverterType.Stress),
					StressUnitStr,
					false);
			// p_p(T) is computed here as k_p·Y_s. Continuing the example, k_p = 0.4 gives 0.4 ×
			// 355 = 142 MPa.
			formulasBlock.NewEquation(
					"p_{p}(T) = k_{p} Y_{s} = ",
					ToStr(Ctx.ReductionFactorKpTheta * ySteel, ConverterType.Stress),
					StressUnitStr,
					false);
			// E(T) is formatted with the stress converter because a modulus has stress units.
			formulasBlock.NewEquation(
					"E(T) = k_{E} {E} = ",
					ToStr(Ctx.SlopeOfLinearElasticRange, ConverterType.Stress),
					StressUnitStr,
					false);

			formulasBlock.NewPlainHtml(explanationsResourceProvider.GetString("Where"));

			formulasBlock.AddNewExplanation(
					"Y_{s} = ",
					ToStr(ySteel, ConverterType.Stress),
					StressUnitStr,
					explanationsResourceProvider.GetString("CharacteristicYieldStrength"));
			formulasBlock.AddNewExplanation(
					"E = ",
					ToStr(Ctx.MaterialModulusOfElasticity, ConverterType.Stress),
					StressUnitStr,
					explanationsResourceProvider.GetString("ModulusOfElasticity"));
			formulasBlock.AddNewExplanation(
					@"k_{y} = ",
					ToStr(Ctx.ReductionFactorKyTheta, ConverterType.Ratio),
					explanation: explanationsResourceProvider.GetString("ReductionFactorForYieldStrength"));
			formulasBlock.AddNewExplanation(
					@"k_{p} = ",
					ToStr(Ctx.ReductionFactorKpTheta, ConverterType.Ratio),
					explanation: explanationsResourceProvider.GetString("ReductionFactorForProportionalLimit"));
			formulasBlock.AddNewExplanation(
					@"k_{E} = ",
					ToStr(Ctx.ReductionFactorKETheta, ConverterType.Ratio),
					explanation: explanationsResourceProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
			// The fire safety factor uses its own reference key and passes no table label.
			formulasBlock.AddNewExplanation(
					@"\gamma_{m} = ",
					ToStr(Ctx.MaterialSafetyFactorForFire, ConverterType.Ratio),
					explanation: GetExplanationWithCodeReference(explanationsResourceProvider.GetString("PartialSafetyFactor"), "PartialSafetyFactorFire"));

			formulasBlock.GetExplanations();

			formulasBlock.NewBlankLine();

			return formulasBlock.GetFormulasBlock();
		}

		private string GetWarningMessageForHighStrengthHSS(PlateCheckResData Ctx)
		{
			return (new CommonFormulasBuilderPlate(Ctx, this, explanationsResourceProvider)).GetWarningMessageForHighStrengthHSS();
		}

		public override string GetFormulas(IBaseCheckResData results)
		{
			if (!(results is PlateCheckResData ctx))
				throw new ArgumentException("Expected PlateCheckResData", nameof(results));

			var htmlFormulasBuilder = new TexGenerator();

			// When present, the HSS warning precedes the design values.
			if (ctx.IsHSSReduction)
			{
				htmlFormulasBuilder.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(ctx));
			}
			
			// The fire and ambient blocks are exclusive, so exactly one of them is added.
			if (ctx.IsAnalysisTypeFIR)
			{
					htmlFormulasBuilder.AddCalculationDescription(GetDesignValuesFormulasForFire(ctx));
			}
			else
			{
				htmlFormulasBuilder.AddCalculationDescription(GetDesignYieldStrengthFormula(ctx));
			}

			return htmlFormulasBuilder.GetHtmlContent();
		}
	}
}
