/*
 * Builds the plate-check part of a connection report as text. BuildAsync reads the plate results
 * and asks the table-manager provider for column definitions. It then appends a level-3 main table
 * with all plates, a level-4 design-data table with one row per material, an explanation table
 * when the setup selects the default explanation mode, and formula chapters for the results chosen
 * by the setup's formula option. Each table written is recorded in printedTables, which the
 * explanation table reads and which is finally passed to the symbol-explanation collector, so the
 * tables must be written before AddExplanations runs. Missing or empty results, or no table
 * manager, produce an empty string.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Common;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using static ConModeler.ConnectionPlugIn.ReportSetupData;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
/// Represents part of report with plates checks.
/// </summary>
public class CheckPlates : IReportSection
{
	private CultureInfo _cultureInfo;

	private IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	private CheckResultsData? _results;

	private AnalysisCheckType _analysisType;

	private ReportSetupData _reportSetupData;

	private ICodeObjFactory _codeObjFactory;

	private ITableManagerProvider _tableManagerProvider;

	private ISymbolExplanationCollector _symbolExplanationCollector;

	/// <summary>
	/// Tables written by this instance, in output order; feeds the explanation table and the
	/// symbol-explanation collector.
	/// </summary>
	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:PrideZa.Connections.Report.Sections.CheckPlates" /> class.
	/// </summary>
	public CheckPlates(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData? results, AnalysisCheckType analysisType, ReportSetupData reportSetupData, ICodeObjFactory codeObjFactory, ITableManagerProvider tableManagerProvider, ISymbolExplanationCollector symbolExplanationCollector)
	{
		_cultureInfo = cultureInfo;
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
		_results = results;
		_analysisType = analysisType;
		_reportSetupData = reportSetupData;
		_codeObjFactory = codeObjFactory;
		_tableManagerProvider = tableManagerProvider;
		_symbolExplanationCollector = symbolExplanationCollector;
		printedTables = new List<SimpleTable>();
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// A null _results, a null Plates map and an empty map all end in the empty-string return
		// below; ToList copies the values so the same list can serve several tables and the
		// formulas.
		List<PlateCheckResData> list = _results?.Plates?.Values.ToList();
		if (list == null || list.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}

		// One representative plate per material, computed before the table manager is requested
		// because the provider takes both lists.
		IList<PlateCheckResData> designDataResults = GetDesignDataResults(list);

		var reportTableManager = _tableManagerProvider.GetPlates(list, designDataResults);
		if (reportTableManager == null)
		{
			return Task.FromResult(string.Empty);

		}

		StringBuilder stringBuilder = new StringBuilder();
		AddMainTable(stringBuilder, reportTableManager, list);
		AddDesignDataTable(stringBuilder, designDataResults, reportTableManager);
		// The explanation table is written only when ExplanationTableType equals the enum's
		// default (zero) value; the printed tables still go to the collector either way.
		if (_reportSetupData.ExplanationTableType == default(ReportSetupData.eExplanationTable))
		{
			AddExplanations(stringBuilder);
		}

		// Formulas come after all tables, so their chapters follow the explanation in the output.
		AddFormulas(stringBuilder, list);
		_symbolExplanationCollector.Add(printedTables);
		return Task.FromResult(stringBuilder.ToString());
	}

	/// <summary>
	/// Keeps the first plate for each distinct MaterialName, in first-occurrence order; for plates
	/// P1 (A), P2 (B), P3 (A) the result is [P1, P2].
	/// </summary>
	private static IList<PlateCheckResData> GetDesignDataResults(IList<PlateCheckResData> currentResults)
	{
		return currentResults.GroupBy((PlateCheckResData x) => x.MaterialName).Select((IGrouping<string, PlateCheckResData> x) => x.First()).ToList();
	}
	private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<PlateCheckResData> currentResults)
	{
		string @string = _connectionChecksResourceProvider.GetString("Plates");
		string sectionId = "PlatesMainTable";
		// Level 3 makes this the section's top chapter; the design-data and formula chapters below
		// use level 4.
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, @string, sectionId));
		SimpleTable simpleTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
		{
			UseAlternatingRowBackground = false
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, _cultureInfo));
		printedTables.Add(simpleTable);
	}

	private void AddDesignDataTable(StringBuilder stringBuilder, IList<PlateCheckResData> designDataResults, ReportTableManager reportTableManager)
	{
		// Only stress analysis adds an extra explanation that maps the "*" key to the localized
		// "DissItem" text; every other analysis type passes an empty dictionary through the
		// shorter overload.
		if (_analysisType == AnalysisCheckType.Stress)
		{
			string value = _connectionChecksResourceProvider.GetString("DissItem");
			Dictionary<object, string> additionalExplanations = new Dictionary<object, string>
			{
				{ "*", value }
			};
			AddDesignDataTableBase(stringBuilder, designDataResults, reportTableManager, additionalExplanations);
		}
		else
		{
			AddDesignDataTableBase(stringBuilder, designDataResults, reportTableManager);
		}
	}

	private void AddDesignDataTableBase(StringBuilder stringBuilder, IList<PlateCheckResData> designDataResults, ReportTableManager reportTableManager)
	{
		AddDesignDataTableBase(stringBuilder, designDataResults, reportTableManager, new Dictionary<object, string>());
	}

	private void AddDesignDataTableBase(StringBuilder stringBuilder, IList<PlateCheckResData> designDataResults, ReportTableManager reportTableManager, Dictionary<object, string> additionalExplanations)
	{
		// When the manager reports no design-table data, no header or table is written and nothing
		// is added to printedTables.
		if (!reportTableManager.IsAnyDesignTableData())
		{
			return;
		}

		string @string = _connectionChecksResourceProvider.GetString("DesignData");
		string sectionId = "PlatesDesignDataTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, @string, sectionId));
		SimpleTable simpleTable = new SimpleTable(designDataResults, reportTableManager.GetDesignDataTableColumnDefinitions(), additionalExplanations)
		{
			UseAlternatingRowBackground = false
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, _cultureInfo));
		printedTables.Add(simpleTable);
	}

	private void AddExplanations(StringBuilder stringBuilder)
	{
		string @string = _connectionChecksResourceProvider.GetString("Explanation");
		string sectionId = "PlatesExplanation";
		// Built from the tables printed so far, so it covers the main table and, if it was
		// written, the design-data table.
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(printedTables, @string, sectionId, _cultureInfo));
	}

	private void AddFormulas(StringBuilder stringBuilder, IList<PlateCheckResData> currentResults)
	{
		// NoFormulas yields nothing, AllResults skips null entries, and an enum value outside the
		// three cases throws SwitchExpressionException.
		IEnumerable<PlateCheckResData> collection = _reportSetupData.Formulas switch
		{
			eFormulas.NoFormulas => Array.Empty<PlateCheckResData>(),
			eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
			eFormulas.AllResults => currentResults.Where((PlateCheckResData x) => x != null),
			_ => throw new SwitchExpressionException(_reportSetupData.Formulas),
		};
		foreach (PlateCheckResData item in collection)
		{
			AppendFormulasForResult(stringBuilder, item);
		}
	}

	private static IList<PlateCheckResData> GetExtremeResultOnly(IList<PlateCheckResData> currentResults)
	{
		// Sorts by CheckStatus ascending, then MaxStrain descending, and takes the first; with
		// equal statuses and strains 1.2 and 3.4, the plate with 3.4 is chosen. An empty list
		// gives null from FirstOrDefault and so an empty list, which means no formula chapters.
		PlateCheckResData plateCheckResData = currentResults.OrderBy((PlateCheckResData x) => x.CheckStatus).ThenByDescending((PlateCheckResData x) => x.MaxStrain).FirstOrDefault();
		if (plateCheckResData == null)
		{
			return new List<PlateCheckResData>();
		}

		return new List<PlateCheckResData> { plateCheckResData };
	}

	private void AppendFormulasForResult(StringBuilder stringBuilder, PlateCheckResData result)
	{
		// The localized "DetailResultFor" template receives the plate's Name as its first argument
		// to form the chapter title.
		string text = string.Format(_connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
		string sectionId = "PlatesFormulas";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, text, sectionId));
		// The generator is requested for each result with ConnOutputType.CheckPlates and its
		// output is appended directly below that result's header.
		FormulasGenerator formulasGenerator = _codeObjFactory.GetFormulasGenerator(ConnOutputType.CheckPlates);
		stringBuilder.Append(formulasGenerator.GetFormulas(result));
	}
}
