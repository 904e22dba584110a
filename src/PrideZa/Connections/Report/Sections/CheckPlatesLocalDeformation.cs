/*
 * Builds the plate local-deformation part of the report as text. For any analysis type other than
 * resistance, it writes a level-3 table of deformation results using column definitions from the
 * table-manager provider. It adds an explanation table built from that printed table when the
 * setup selects the default explanation mode. It then passes the printed table to the
 * symbol-explanation collector. Missing or empty results, a resistance analysis, or no table
 * manager produce an empty string.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Common;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.Translations;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using static ConModeler.ConnectionPlugIn.ReportSetupData;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
/// Represents part of report with plates Local Deformations.
/// </summary>
public class CheckPlatesLocalDeformation : IReportSection
{
	private readonly CultureInfo _cultureInfo;

	private readonly IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	private readonly CheckResultsData? _results;

	private readonly AnalysisCheckType _analysisType;

	private readonly ReportSetupData _reportSetupData;

	private readonly ITableManagerProvider _tableManagerProvider;

	private readonly ISymbolExplanationCollector _symbolExplanationCollector;

	/// <summary>
	/// Holds the main table once it has been written; the explanation table reads it, so
	/// AddMainTable must run first.
	/// </summary>
	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:PrideZa.Connections.Report.Sections.CheckPlatesLocalDeformation" /> class.
	/// </summary>
	public CheckPlatesLocalDeformation(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData? results, AnalysisCheckType analysisType, ReportSetupData reportSetupData, ITableManagerProvider tableManagerProvider, ISymbolExplanationCollector symbolExplanationCollector)
	{
		_cultureInfo = cultureInfo;
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
		_results = results;
		_analysisType = analysisType;
		_reportSetupData = reportSetupData;
		_tableManagerProvider = tableManagerProvider;
		_symbolExplanationCollector = symbolExplanationCollector;
		printedTables = new List<SimpleTable>();
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		List<PlateCheckLocalDeformation> list = _results?.PlatesDeformation?.Values.ToList();
		// Resistance analysis is excluded here even when deformation results exist, so no chapter
		// and no collector entry appear for it.
		if (list == null || list.Count == 0 || _analysisType == AnalysisCheckType.Resistance)
		{
			return Task.FromResult(string.Empty);
		}

		// Unlike the plate-check section, the manager is requested without the results, so its
		// columns do not depend on the data.
		var reportTableManager = _tableManagerProvider.GetPlatesLocalDeformation();
		if (reportTableManager == null)
		{
			return Task.FromResult(string.Empty);

		}

		StringBuilder stringBuilder = new StringBuilder();
		AddMainTable(stringBuilder, reportTableManager, list);
		// The explanation table is written only when ExplanationTableType equals the enum's
		// default (zero) value.
		if (_reportSetupData.ExplanationTableType == default(ReportSetupData.eExplanationTable))
		{
			AddExplanations(stringBuilder);
		}

		// The collector receives the main table even when no explanation table was written here.
		_symbolExplanationCollector.Add(printedTables);
		return Task.FromResult(stringBuilder.ToString());
	}

	private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<PlateCheckLocalDeformation> currentResults)
	{
		string @string = _connectionChecksResourceProvider.GetString("LocDeformation");
		string sectionId = "PlatesLocalDeformationMainTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, @string, sectionId));
		SimpleTable simpleTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
		{
			UseAlternatingRowBackground = false
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, _cultureInfo));
		printedTables.Add(simpleTable);
	}

	private void AddExplanations(StringBuilder stringBuilder)
	{
		string @string = _connectionChecksResourceProvider.GetString("Explanation");
		string sectionId = "PlatesLocalDeformationExplanation";
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(printedTables, @string, sectionId, _cultureInfo));
	}
}
