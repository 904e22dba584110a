/*
 * Builds the pins section of a connection report as HTML: a main table of all pin results, a
 * design-data table for replaceable pins, an optional separate explanation table, and detailed
 * formulas per pin. BuildAsync runs these steps in a fixed order, and each table it writes is
 * recorded in printedTables. The explanation table and the symbol explanation collector both read
 * that list, so they have to come after the tables. The section is empty when there are no pins,
 * when the analysis is a stability analysis, or when no table manager is returned, and all work
 * runs synchronously inside an already completed Task.
 */
using ConModeler.ConnectionPlugIn;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
	/// <summary>
	/// printedTables is created once per instance and only ever appended to, so calling BuildAsync
	/// twice on one instance records the tables a second time.
	/// </summary>
	public class CheckPins : IReportSection
	{
		private readonly CultureInfo cultureInfo;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
		private readonly CheckResultsData results;
		private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
		private readonly ReportSetupData reportSetupData;
		private readonly ICodeObjFactory codeObjFactory;
		private readonly ITableManagerProvider tableManagerProvider;
		private readonly ISymbolExplanationCollector symbolExplanationCollector;
		private readonly IList<SimpleTable> printedTables;

		public CheckPins(
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CheckResultsData results,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			ReportSetupData reportSetupData,
			ICodeObjFactory codeObjFactory,
			ITableManagerProvider tableManagerProvider,
			ISymbolExplanationCollector symbolExplanationCollector)
		{
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.results = results;
			this.analysisType = analysisType;
			this.reportSetupData = reportSetupData;
			this.codeObjFactory = codeObjFactory;
			this.tableManagerProvider = tableManagerProvider;
			this.symbolExplanationCollector = symbolExplanationCollector;
			printedTables = new List<SimpleTable>();
		}

		public Task<string> BuildAsync(CancellationToken cancellationToken)
		{
			// Takes a snapshot of the pin results as a list, and is null when results or its Pins
			// dictionary is null.
			var pins = this.results?.Pins?.Values.ToList();
			// Stability analyses never produce a pins section, whatever pin results exist.
			if (pins == null || pins.Count == 0 || this.analysisType == ConnectionHeaderData.AnalysisCheckType.Stability)
			{
				return Task.FromResult(string.Empty);
			}

			// The manager supplies the column definitions for both tables, and a null manager ends
			// the section with empty output.
			ReportTableManager reportTableManager = tableManagerProvider.GetPins(pins);

			if (reportTableManager == null)
			{
				return Task.FromResult(string.Empty);
			}

			var stringBuilder = new StringBuilder();

			//--- Main table ---
			AddMainTable(stringBuilder, reportTableManager, pins);

			//--- Replaceable Tables and Table of design data
			var replaceablePins = pins.Where(p => p.IsPinReplaceable);
			// replaceablePins is a lazy query, so it is evaluated here by Any and again when the
			// design-data table enumerates its rows.
			bool pinReplaceable = replaceablePins.Any();
			if (pinReplaceable)
			{
				AddReplaceablePinsTable(stringBuilder, replaceablePins, reportTableManager);
			}

			//--- Explanations ---
			if (this.reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
			{
				// Built from the tables printed so far, so it must follow the main and design-data
				// tables.
				AddExplanations(stringBuilder);
			}

			//--- Formulas ---
			AddFormulas(stringBuilder, pins);

			//--- Symbol Explanations ---
			symbolExplanationCollector.Add(printedTables);

			return Task.FromResult(stringBuilder.ToString());
		}

		private void AddMainTable(
			StringBuilder stringBuilder,
			ReportTableManager reportTableManager,
			IList<PinCheckResData> currentResults)
		{
			string mainTableTitle = this.connectionChecksResourceProvider.GetString("Pins");
			const string mainTableId = "PinsMainTable";
			// The main table is a level-3 chapter with a fixed anchor id, and the other parts of
			// the section sit at level 4 below it.
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, mainTableTitle, mainTableId));

			var simpleTable = new SimpleTable(
				currentResults,
				reportTableManager.GetMainTableColumnDefinitions())
			{
				UseAlternatingRowBackground = false
			};
			stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, cultureInfo));

			printedTables.Add(simpleTable);
		}

		private void AddReplaceablePinsTable(
			StringBuilder stringBuilder,
			IEnumerable<PinCheckResData> replaceablePins,
			ReportTableManager reportTableManager)
		{
			// Passes an empty dictionary, so the design-data table carries no extra explanations.
			AddDesignDataTableBase(
				stringBuilder,
				replaceablePins,
				reportTableManager,
				new Dictionary<object, string>());
		}

		private void AddDesignDataTableBase(
			StringBuilder stringBuilder,
			IEnumerable<PinCheckResData> replaceablePins,
			ReportTableManager reportTableManager,
			Dictionary<object, string> additionalExplanations)
		{
			// When the manager reports no design data, nothing is written, not even the header,
			// even if replaceable pins exist.
			if (!reportTableManager.IsAnyDesignTableData())
			{
				return;
			}

			string title = this.connectionChecksResourceProvider.GetString("ReplaceablePins");
			const string designDataTableId = "ReplaceablePinsDesignDataTable";
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, designDataTableId));

			var simpleTable = new SimpleTable(
				replaceablePins,
				reportTableManager.GetDesignDataTableColumnDefinitions(),
				additionalExplanations)
			{
				UseAlternatingRowBackground = false
			};
			stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, cultureInfo));

			printedTables.Add(simpleTable);
		}

		private void AddExplanations(StringBuilder stringBuilder)
		{
			string title = this.connectionChecksResourceProvider.GetString("Explanation");
			const string idString = "PinsExplanation";
			stringBuilder.Append(
				ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, title, idString, this.cultureInfo));
		}

		private void AddFormulas(StringBuilder stringBuilder, IList<PinCheckResData> currentResults)
		{
			// NoFormulas yields nothing, ExtremeResultOnly delegates to the max unity check
			// helper, and AllResults keeps every non-null pin. The switch has no default arm, so
			// any other enum value throws a SwitchExpressionException at runtime.
			IEnumerable<PinCheckResData> results = this.reportSetupData.Formulas switch
			{
				ReportSetupData.eFormulas.NoFormulas => Array.Empty<PinCheckResData>(),
				ReportSetupData.eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
				ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x != null),
			};

			foreach (PinCheckResData result in results)
			{
				this.AppendFormulasForResult(stringBuilder, result);
			}
		}

		private static IEnumerable<PinCheckResData> GetExtremeResultOnly(IList<PinCheckResData> currentResults)
		{
			return ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults);
		}

		private void AppendFormulasForResult(StringBuilder stringBuilder, PinCheckResData result)
		{
			// The localized "DetailResultFor" text is a format string whose first placeholder
			// receives the pin's name.
			string title = string.Format(this.connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
			const string id = "PinsFormulas";
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, id));

			// A formulas generator for the EN 1993-1-8 pin output type is fetched anew for each
			// pin, and its output is appended under that pin's header.
			FormulasGenerator fg = this.codeObjFactory.GetFormulasGenerator(PrideZa.ConnectionBasicTypes.Data.ConnOutputType.EN1993_1_8_Pin);

			stringBuilder.Append(fg.GetFormulas(result));
		}
	}
}
