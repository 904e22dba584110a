/*
 * Writes the cost-estimation chapter of a report into a shared StringBuilder. CostEstimationReport
 * writes a level-2 chapter header and builds one CostEstimationReportData from the user's cost
 * settings and the currently selected mass unit. It then runs five table generators in a fixed
 * order: steel, bolts, welds, hole drilling and cost summary. Each generator appends its own table
 * to the same builder. CostEstimationReportData is the bundle of culture, unit headers and mass
 * conversion factor that all generators share.
 */
using System.Collections.Generic;
using System;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationTableGenerators;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;

#nullable enable
namespace PrideZa.Connections.Report.Sections.CostEstimationReport
{
	internal class CostEstimationReport
	{
		private readonly Cost costSettings;
		private readonly StringBuilder sb;
		private readonly CostEstimationResults costEstimationResults;
		private readonly CultureInfo cultureInfo;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

		public CostEstimationReport(
			Cost costSettings,
			StringBuilder sb,
			CostEstimationResults costEstimationResults,
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			if (costEstimationResults == null) throw new ArgumentNullException(nameof(costEstimationResults));
			this.costSettings = costSettings;
			this.sb = sb;
			this.costEstimationResults = costEstimationResults;
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		internal void AppendReportData()
		{
			if (costEstimationResults is null)
			{
				return;
			}

			string tableReference = "CostEstimation";
			string title = connectionChecksResourceProvider.GetString("CostEstimation");
			// The level-2 header is appended first so that every generator's level-3 table falls
			// under this chapter.
			sb.Append(ProtocolHelpers.WriteChapterHeader(2, title, tableReference));

			CostEstimationReportData reportData = GetReportData();

			// List order is output order, so the summary table comes last. Bolt costs feed both
			// the bolt table and the hole-drilling table, and the welds table takes the fillet,
			// butt and PJP weld costs together.
			List<CostEstimationTableGeneratorBase> listOfGenerators =
			[
				new CostEstimationTableGeneratorSteel(costEstimationResults.SteelCosts, connectionChecksResourceProvider, reportData),
				new CostEstimationTableGeneratorBolts(costEstimationResults.BoltCosts, connectionChecksResourceProvider, reportData),
				new CostEstimationTableGeneratorWelds(costEstimationResults.FilletWeldCosts, costEstimationResults.ButtWeldCosts, costEstimationResults.PJPWeldCosts, connectionChecksResourceProvider, reportData),
				new CostEstimationTableGeneratorHoleDrilling(costEstimationResults.BoltCosts, costEstimationResults.HoleDrillingCost, connectionChecksResourceProvider, reportData),
				new CostEstimationTableGeneratorCostSummary(costEstimationResults.TotalEstimatedCost, connectionChecksResourceProvider, reportData),
			];

			foreach (CostEstimationTableGeneratorBase generator in listOfGenerators)
			{
				generator.SetConvertorsData(reportData);
				generator.GenerateTable(sb);
			}
		}

		private CostEstimationReportData GetReportData()
		{

			// Reads the currently selected unit for the MomentMass quantity from the global
			// unit-data singleton, so the report follows whichever unit is active when it is
			// generated.
			CI.Common.UnitConverters.IUnitsDataItem momentMassItem = CI.Common.UnitConverters.UnitDataControler.Instance.UnitDataObject(CI.Units.UnitsEnum.MomentMass);
			string? massUnitConverterSign = momentMassItem.SelectedUnit.Sign;
			// Converting 1 gives the factor for one base unit in the selected unit; the generators
			// receive it as MassConversionFactor.
			double massConversionFactor = momentMassItem.SelectedUnit.Convert(1);

			// The cost-per-mass header joins the currency symbol and the mass sign with a slash,
			// so "EUR" and "kg" give "EUR/kg". The other two headers use the mass sign or the
			// currency symbol alone.
			CustomUnitHeaderConverter cuhCostWeight = new(costSettings.CostUserPreferences.CurrencyUnitSymbol + "/" + massUnitConverterSign);
			CustomUnitHeaderConverter cuhMass = new(massUnitConverterSign!);
			CustomUnitHeaderConverter cuhCost = new(costSettings.CostUserPreferences.CurrencyUnitSymbol);

			return new CostEstimationReportData(
				cultureInfo,
				cuhCostWeight,
				cuhMass,
				cuhCost,
				massConversionFactor);
		}
	}


	/// <summary>
	/// Value holder shared by the cost table generators; the private setters mean everything is
	/// fixed in the constructor.
	/// </summary>
	internal class CostEstimationReportData
	{
		public CultureInfo CultureInfo { get; private set; }
		public CustomUnitHeaderConverter CuhCostWeight { get; private set; }
		public CustomUnitHeaderConverter CuhMass { get; private set; }
		public CustomUnitHeaderConverter CuhCost { get; private set; }
		public double MassConversionFactor { get; private set; }

		public CostEstimationReportData(
			CultureInfo cultureInfo,
			CustomUnitHeaderConverter cuhCostWeight,
			CustomUnitHeaderConverter cuhMass,
			CustomUnitHeaderConverter cuhCost,
			double massConversionFactor)
		{
			CultureInfo = cultureInfo;
			CuhCostWeight = cuhCostWeight;
			CuhMass = cuhMass;
			CuhCost = cuhCost;
			MassConversionFactor = massConversionFactor;
		}
	}
}
