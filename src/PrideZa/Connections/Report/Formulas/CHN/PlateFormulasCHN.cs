/*
 * Builds the Chinese-code report section that states the plate material design values used in
 * analysis, as HTML. GetFormulas casts to plate data and may first add a high-strength HSS
 * warning. It then adds either the elevated-temperature block, when the analysis type is fire, or
 * the ambient design yield strength block otherwise, never both. The ambient block splits further
 * on whether the plate is a dissipative item.
 */
using System;
using ConModeler.ConModel.BaseItemRibPlate.Rib;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Formulas.CHN
{
	internal class PlateFormulasCHN : FormulasGenerator
	{
		private IExplanationsResourceProvider explanationsProvider;

		public PlateFormulasCHN(IExplanationsResourceProvider explanationsResourceProvider)
		{
			explanationsProvider = explanationsResourceProvider;
		}

		/// <summary>
		/// Throws ArgumentException for null or non-plate results. The HSS warning, when present,
		/// always comes before the design values.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			PlateCheckResData plateCheckResData = results as PlateCheckResData;
			if (plateCheckResData == null)
			{
				throw new ArgumentException("Expected PlateCheckResData", "results");
			}
			TexGenerator texGenerator = new TexGenerator();
			if (plateCheckResData.IsHSSReduction)
			{
				texGenerator.AddCalculationDescription(GetWarningMessageForHighStrengthHSS(plateCheckResData));
			}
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

		private string GetDesignYieldStrengthFormula(PlateCheckResData ctx)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("DesignValuesUsedInAnalysis"));
			// Dissipative items print the capacity-design yield γ_ov·f_y and the overstrength
			// factor; other items print only the design strength f.
			if (ctx.IsDissipativeItem)
			{
				formulasBlock.NewEquation("\\gamma_{ov} f_{y} = ", ToStr(ctx.MaterialFyForCapacityDesign), StressUnitStr, blockEquation: false);
				formulasBlock.NewEquation("\\gamma_{ov} = \\frac {\\eta_{j}} {\\gamma_{sh}} = ", ToStr(ctx.OverstrengthFactor), null, blockEquation: false);
			}
			else
			{
				formulasBlock.NewEquation("f = ", ToStr(ctx.MaterialDesignFy), StressUnitStr, blockEquation: false);
			}
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			// The same flag is tested again for the explanation list, so the equations and their
			// explanations must be changed together to stay matched.
			if (ctx.IsDissipativeItem)
			{
				formulasBlock.AddNewExplanation("f_{y} = ", ToStr(ctx.MaterialFy), StressUnitStr, explanationsProvider.GetString("CharacteristicYieldStrength"));
				formulasBlock.AddNewExplanation("\\gamma_{ov} = ", ToStr(ctx.OverstrengthFactor), null, explanationsProvider.GetString("OverstrengthFactor"));
				// The explanation is passed with the key and the localized "Table" word for its
				// code reference; the ambient f uses the plural "Tables".
				formulasBlock.AddNewExplanation("\\eta_{j} = ", ToStr(ctx.ConnectionCoefficient_CHN), null, GetExplanationWithCodeReference(explanationsProvider.GetString("ConnectionCoefficient"), "ConnectionCoefficient", explanationsProvider.GetString("Table")));
				formulasBlock.AddNewExplanation("\\gamma_{sh} = ", ToStr(ctx.StrainHardeningFactor), null, explanationsProvider.GetString("StrainHardeningFactor"));
			}
			else
			{
				formulasBlock.AddNewExplanation("f = ", ToStr(ctx.MaterialDesignFy), StressUnitStr, GetExplanationWithCodeReference(explanationsProvider.GetString("DesignYieldStrength"), "DesignYieldStrength", explanationsProvider.GetString("Tables")));
			}
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		private string GetDesignValuesFormulasForFire(PlateCheckResData ctx)
		{
			// MaterialFy is printed below as f_y(T) = k_y f_y, so dividing by k_y gives the
			// ambient value. For example, MaterialFy 141 with k_y 0.6 gives 235, and f_p(T) then
			// prints k_p·235, which is 94 for k_p 0.4. A k_y of zero gives an infinite or NaN
			// result under double division.
			double ambientFy = ctx.MaterialFy / ctx.ReductionFactorKyTheta;
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(explanationsProvider.GetString("DesignValuesUsedInAnalysis"));
			// This summary f_y(T) comes from MaterialDesignFy, while the elevated-temperature line
			// below uses MaterialFy, so the two can differ.
			formulasBlock.NewEquation("f_{y}(T) = ", ToStr(ctx.MaterialDesignFy), StressUnitStr, blockEquation: false);
			formulasBlock.NewEquation("f_{p}(T) = ", ToStr(ctx.ProportionalLimit), StressUnitStr, blockEquation: false);
			formulasBlock.NewHeader(explanationsProvider.GetString("PropertiesAtElevatedTemperaturesSteel"));
			formulasBlock.NewEquation("f_{y}(T) = k_{y} f_{y} = ", ToStr(ctx.MaterialFy), StressUnitStr, blockEquation: false);
			formulasBlock.NewEquation("f_{p}(T) = k_{p} f_{y} = ", ToStr(ctx.ReductionFactorKpTheta * ambientFy), StressUnitStr, blockEquation: false);
			// E(T) prints the stored SlopeOfLinearElasticRange, not k_E times the E listed below.
			formulasBlock.NewEquation("E(T) = k_{E} {E} = ", ToStr(ctx.SlopeOfLinearElasticRange), StressUnitStr, blockEquation: false);
			formulasBlock.NewPlainHtml(explanationsProvider.GetString("Where"), blockEquation: false, EquationPart.Single);
			// The ambient f_y printed here is the derived ambientFy, not a stored material value.
			formulasBlock.AddNewExplanation("f_{y} = ", ToStr(ambientFy), StressUnitStr, explanationsProvider.GetString("CharacteristicYieldStrength"));
			formulasBlock.AddNewExplanation("E = ", ToStr(ctx.MaterialModulusOfElasticity), StressUnitStr, explanationsProvider.GetString("ModulusOfElasticity"));
			formulasBlock.AddNewExplanation("k_{y} = ", ToStr(ctx.ReductionFactorKyTheta), null, explanationsProvider.GetString("ReductionFactorForYieldStrength"));
			formulasBlock.AddNewExplanation("k_{p} = ", ToStr(ctx.ReductionFactorKpTheta), null, explanationsProvider.GetString("ReductionFactorForProportionalLimit"));
			formulasBlock.AddNewExplanation("k_{E} = ", ToStr(ctx.ReductionFactorKETheta), null, explanationsProvider.GetString("ReductionFactorForSlopeOfLinearElasticRange"));
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine();
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Delegates to the shared plate builder, passing the result data, this generator and the
		/// explanations provider.
		/// </summary>
		private string GetWarningMessageForHighStrengthHSS(PlateCheckResData ctx)
		{
			return new CommonFormulasBuilderPlate(ctx, this, explanationsProvider).GetWarningMessageForHighStrengthHSS();
		}
	}
}
