using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.Connections.Report.Sections;

using System.Globalization;
using System.Text;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;

/// <summary>
/// Responsible for generating the HTML protocol for check resolution - Timber Bolts.
/// </summary>
public class CheckTimberBolts : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly CheckResultsData results;

	private readonly ConnectionHeaderData.AnalysisCheckType analysisType;

	private readonly ReportSetupData reportSetupData;

	private readonly ITableManagerProvider tableManagerProvider;

	private readonly ISymbolExplanationCollector symbolExplanationCollector;

	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="CheckTimberBolts"/> class.
	/// </summary>
	/// <param name="cultureInfo">
	/// culture info.
	/// </param>
	/// <param name="connectionChecksResourceProvider">
	/// resource provider.
	/// </param>
	/// <param name="results">
	/// results.
	/// </param>
	/// <param name="analysisType">
	/// Type of the analysis.
	/// </param>
	/// <param name="reportSetupData">
	/// The report setup data.
	/// </param>
	/// <param name="tableManagerProvider">
	/// Provider for the <see cref="ReportTableManager"/>.
	/// </param>
	/// <param name="symbolExplanationCollector">
	/// Collects symbols and their explanation from the report for later explanation. 
	/// </param>
	public CheckTimberBolts(
		CultureInfo cultureInfo,
		IConnectionChecksResourceProvider connectionChecksResourceProvider,
		CheckResultsData results,
		ConnectionHeaderData.AnalysisCheckType analysisType,
		ReportSetupData reportSetupData,
		ITableManagerProvider tableManagerProvider,
		ISymbolExplanationCollector symbolExplanationCollector)
	{
		this.cultureInfo = cultureInfo;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.results = results;
		this.analysisType = analysisType;
		this.reportSetupData = reportSetupData;
		this.tableManagerProvider = tableManagerProvider;
		this.symbolExplanationCollector = symbolExplanationCollector;
		// Starts empty for each instance; BuildAsync appends to it, so calling BuildAsync twice on
		// one instance would register the main table twice.
		this.printedTables = new List<SimpleTable>();
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		ConModeler.ConnectionPlugIn.CheckResultsData? checkResultsData = results;
		var dictionary = checkResultsData?.BoltCheckResDataTimbers;
		var nullable = dictionary?.Values.ToList();
		var list = nullable;
		// Nothing is written when there are no timber bolt results or the analysis type is Total;
		// the section then contributes an empty string rather than a header over an empty table.
		if (list == null || list.Count == 0 || analysisType == ConnectionHeaderData.AnalysisCheckType.Total)
		{
			return Task.FromResult(string.Empty);
		}

		ReportTableManager? reportTableManager = tableManagerProvider.GetTimberBolts();

		// Without a table manager there are no column definitions, so the whole section is skipped
		// instead of emitting a bare chapter header.
		if (reportTableManager == null)
		{
			return Task.FromResult(string.Empty);
		}

		var stringBuilder = new StringBuilder();
		// The main table must be added before the explanations, because AddExplanations reads
		// printedTables, which AddMainTable fills.
		this.AddMainTable(stringBuilder, reportTableManager, list);

		// The per-check explanation is printed only for the separated (one per check) setting; other settings
		// leave the explanation to be built elsewhere from the collector.
		if (reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
		{
			this.AddExplanations(stringBuilder);
		}

		// The printed tables are handed to the collector even when no explanation was written
		// here, so a shared explanation can still list their symbols.
		this.symbolExplanationCollector.Add(printedTables);
		return Task.FromResult(stringBuilder.ToString());
	}

	private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<BoltCheckResDataTimber> currentResults)
	{
		string chapter = this.connectionChecksResourceProvider.GetString("BoltsTimber");
		string chapterAnchor = "TimberBoltMainTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapter, chapterAnchor));

		// Alternating row background is switched off for this table.
		var mainTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions()) { UseAlternatingRowBackground = false };
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));

		printedTables.Add(mainTable);
	}

	private void AddExplanations(StringBuilder stringBuilder)
	{
		string headerCaption = this.connectionChecksResourceProvider.GetString("Explanation");
		string chapterAnchor = "TimberBoltExplanation";
		// Explains the symbols of every table printed so far by this section, which is only the
		// main table.
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, headerCaption, chapterAnchor, this.cultureInfo));
	}
}
