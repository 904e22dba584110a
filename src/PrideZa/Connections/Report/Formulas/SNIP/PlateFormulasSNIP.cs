/*
 * Turns one PlateCheckResData into an HTML report fragment listing the design strength values used
 * for a plate. GetFormulas checks the input type, then fills one TexGenerator in output order: the
 * optional high-strength hollow section warning, then either the fire block or the normal block.
 * Each block method builds its own FormulasBlock with a header, equations, a "Where" line and
 * explanations, and returns its text. The only shared state is the explanations provider, set in
 * the constructor and only read afterwards.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.FormulaHelpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;

namespace PrideZa.Connections.Report.Formulas.SNIP
{
	/// <summary>
	/// Renders the plate design strength values, using either the normal or the fire temperature
	/// form, with an optional high-strength hollow section warning first.
	/// </summary>
	internal class PlateFormulasSNIP : FormulasGenerator
	{
		private IExplanationsResourceProvider xi;

		/// <summary>
		/// Every header, label and explanation text in this class is looked up through this
		/// provider.
		/// </summary>
		public PlateFormulasSNIP(IExplanationsResourceProvider explanationsResourceProvider)
		{
			this.xi = explanationsResourceProvider;
		}

		/// <summary>
		/// The "as" cast yields null both for a null argument and for any other result type, so
		/// either case throws ArgumentException.
		/// </summary>
		public override string GetFormulas(IBaseCheckResData results)
		{
			PlateCheckResData plateCheckResData = results as PlateCheckResData;
			if (plateCheckResData == null)
			{
				throw new ArgumentException("Expected PlateCheckResData", "results");
			}
			// Sections appear in the HTML in the order they are added to this generator.
			TexGenerator texGenerator = new TexGenerator();
			// The warning is added before the design values so that it appears above them.
			if (plateCheckResData.IsHSSReduction)
			{
				texGenerator.AddCalculationDescription(this.GetWarningMessageForHighStrengthHSS(plateCheckResData));
			}
			// Fire analysis replaces the normal design strength block; the two never appear
			// together.
			if (plateCheckResData.IsAnalysisTypeFIR)
			{
				texGenerator.AddCalculationDescription(this.GetDesignValuesFormulasForFire(plateCheckResData));
			}
			else
			{
				texGenerator.AddCalculationDescription(this.GetDesignYieldStrengthFormula(plateCheckResData));
			}
			return texGenerator.GetHtmlContent();
		}

		/// <summary>
		/// Builds the normal-temperature block, with one equation whose form depends on
		/// IsDissipativeItem.
		/// </summary>
		private string GetDesignYieldStrengthFormula(PlateCheckResData ctx)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xi.GetString("DesignValuesUsedInAnalysis"), null);
			// Dissipative items show the overstrength capacity value, gamma_ov·R_yn. The others
			// show gamma_c·R_yn/gamma_m. The explanation branch below must stay in step with this
			// one.
			if (ctx.IsDissipativeItem)
			{
				formulasBlock.NewEquation("\\gamma_{ov} R_{yn} = ", this.ToStr(ctx.MaterialFyForCapacityDesign, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			}
			else
			{
				formulasBlock.NewEquation("\\frac {\\gamma_{c} R_{yn}} {\\gamma_{m}} = ", this.ToStr(ctx.MaterialDesignFy, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			}
			formulasBlock.NewPlainHtml(this.xi.GetString("Where"), false, EquationPart.Second, "span");
			// R_yn is printed in both branches; only the factor lines below differ.
			formulasBlock.AddNewExplanation("R_{yn} = ", this.ToStr(ctx.MaterialFy, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xi.GetString("CharacteristicYieldStrength"), false, true, false);
			if (ctx.IsDissipativeItem)
			{
				formulasBlock.AddNewExplanation("\\gamma_{ov} = ", this.ToStr(ctx.OverstrengthFactor, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xi.GetString("OverstrengthFactor"), false, true, false);
			}
			else
			{
				// The second argument is the code reference key. For gamma_c an empty parameter
				// array is passed, while gamma_m below passes the localized "Table" text as its
				// one parameter.
				formulasBlock.AddNewExplanation("\\gamma_{c} = ", this.ToStr(ctx.MaterialServiceFactorGammaC_RUS, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, base.GetExplanationWithCodeReference(this.xi.GetString("ServiceFactorForSteelMaterial"), "ServiceFactorForSteelMaterial", new string[0]), false, true, false);
				formulasBlock.AddNewExplanation("\\gamma_{m} = ", this.ToStr(ctx.MaterialSafetyFactorGammaM_RUS, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, base.GetExplanationWithCodeReference(this.xi.GetString("SafetyFactorForSteelMaterial"), "SafetyFactorForSteelMaterial", this.xi.GetString("Table")), false, true, false);
			}
			// Called after the last AddNewExplanation and before GetFormulasBlock, the order every
			// block in these generators follows.
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// In this branch MaterialFy holds the yield strength already reduced for temperature,
		/// f_y(T), not the ambient value.
		/// </summary>
		private string GetDesignValuesFormulasForFire(PlateCheckResData ctx)
		{
			// Recovers the ambient f_y by dividing by k_y. For example, 235/0.5 = 470 would mean
			// f_y(T) = 235 with k_y = 0.5. A k_y of zero gives infinity or NaN here.
			double ambientYieldStrength = ctx.MaterialFy / ctx.ReductionFactorKyTheta;
			FormulasBlock formulasBlock = new FormulasBlock();
			formulasBlock.NewHeader(this.xi.GetString("DesignValuesUsedInAnalysis"), null);
			// MaterialDesignFy is printed as stored; this method does not derive it from the
			// factors listed below.
			formulasBlock.NewEquation("\\frac {\\gamma_{c} f_{y}(T)} {\\gamma_{m}} = ", this.ToStr(ctx.MaterialDesignFy, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			// The label shows the factored proportional limit, but the number is ProportionalLimit
			// as stored, with no gamma factors applied in this method.
			formulasBlock.NewEquation("\\frac {\\gamma_{c} f_{p}(T)} {\\gamma_{m}} = ", this.ToStr(ctx.ProportionalLimit, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			// A second header in the same FormulasBlock opens the elevated temperature section, so
			// this one block carries two headed parts.
			formulasBlock.NewHeader(this.xi.GetString("PropertiesAtElevatedTemperaturesSteel"), null);
			formulasBlock.NewEquation("f_{y}(T) = k_{y} f_{y} = ", this.ToStr(ctx.MaterialFy, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			// f_p(T) is built from k_p and the recovered ambient f_y. It is not the
			// ProportionalLimit value printed above.
			formulasBlock.NewEquation("f_{p}(T) = k_{p} f_{y} = ", this.ToStr(ctx.ReductionFactorKpTheta * ambientYieldStrength, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			// E(T) is printed from SlopeOfLinearElasticRange as stored; k_E and E are only listed
			// in the explanations and are not multiplied here.
			formulasBlock.NewEquation("E(T) = k_{E} {E} = ", this.ToStr(ctx.SlopeOfLinearElasticRange, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, false);
			formulasBlock.NewPlainHtml(this.xi.GetString("Where"), false, EquationPart.Second, "span");
			// The listed f_y is the recovered ambient value MaterialFy/k_y, not MaterialFy itself,
			// so it is larger than f_y(T) whenever k_y is below 1. For example, f_y(T) = 235 with
			// k_y = 0.5 lists f_y = 470.
			formulasBlock.AddNewExplanation("f_{y} = ", this.ToStr(ambientYieldStrength, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xi.GetString("CharacteristicYieldStrength"), false, true, false);
			formulasBlock.AddNewExplanation("E = ", this.ToStr(ctx.MaterialModulusOfElasticity, SyneLin.Connections.Data.ConverterType.Type_08_StressBasicUnits), this.StressUnitStr, this.xi.GetString("ModulusOfElasticity"), false, true, false);
			formulasBlock.AddNewExplanation("k_{y} = ", this.ToStr(ctx.ReductionFactorKyTheta, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xi.GetString("ReductionFactorForYieldStrength"), false, true, false);
			formulasBlock.AddNewExplanation("k_{p} = ", this.ToStr(ctx.ReductionFactorKpTheta, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xi.GetString("ReductionFactorForProportionalLimit"), false, true, false);
			formulasBlock.AddNewExplanation("k_{E} = ", this.ToStr(ctx.ReductionFactorKETheta, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, this.xi.GetString("ReductionFactorForSlopeOfLinearElasticRange"), false, true, false);
			// The gamma_c and gamma_m explanations are built the same way as in the
			// normal-temperature block, including their code reference keys.
			formulasBlock.AddNewExplanation("\\gamma_{c} = ", this.ToStr(ctx.MaterialServiceFactorGammaC_RUS, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, base.GetExplanationWithCodeReference(this.xi.GetString("ServiceFactorForSteelMaterial"), "ServiceFactorForSteelMaterial", new string[0]), false, true, false);
			formulasBlock.AddNewExplanation("\\gamma_{m} = ", this.ToStr(ctx.MaterialSafetyFactorGammaM_RUS, SyneLin.Connections.Data.ConverterType.Type_10_Multiply), null, base.GetExplanationWithCodeReference(this.xi.GetString("SafetyFactorForSteelMaterial"), "SafetyFactorForSteelMaterial", this.xi.GetString("Table")), false, true, false);
			formulasBlock.GetExplanations();
			formulasBlock.NewBlankLine(1);
			return formulasBlock.GetFormulasBlock();
		}

		/// <summary>
		/// Delegates to a plate formula builder that receives the results, this generator and the
		/// provider. The returned HTML is added as its own section ahead of the design values.
		/// </summary>
		private string GetWarningMessageForHighStrengthHSS(PlateCheckResData ctx)
		{
			return new CommonFormulasBuilderPlate(ctx, this, this.xi).GetWarningMessageForHighStrengthHSS();
		}
	}
}
