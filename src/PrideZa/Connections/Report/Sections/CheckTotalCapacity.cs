/*
 * Builds the HTML fragment for the total capacity check. It produces output only when the analysis
 * type is TotalCapacity and the results hold at least one total capacity entry. In that case
 * BuildAsync passes the entries to AddMainTable, which writes a level-3 chapter header and then a
 * two-column table of load case and resistance. In every other case it returns an empty string.
 * All work runs synchronously and is wrapped in a completed task.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.Connections.Report.Sections;

using System.Data;
using System.Globalization;
using System.Text;
using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using ConModeler.ConnectionPlugIn;

/// <summary>
/// Responsible for generating the HTML protocol for check resolution - Total Capacity.
/// </summary>
public class CheckTotalCapacity : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly CheckResultsData results;

	private readonly ConnectionHeaderData.AnalysisCheckType analysisType;

	/// <summary>
	/// Initializes a new instance of the <see cref="CheckTotalCapacity"/> class.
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
	public CheckTotalCapacity(
		CultureInfo cultureInfo,
		IConnectionChecksResourceProvider connectionChecksResourceProvider,
		CheckResultsData results,
		ConnectionHeaderData.AnalysisCheckType analysisType)
	{
		this.cultureInfo = cultureInfo;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.results = results;
		this.analysisType = analysisType;
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// The analysis type is checked before the results are read, so any other analysis type
		// skips this section completely.
		if (analysisType != ConnectionHeaderData.AnalysisCheckType.TotalCapacity)
		{
			return Task.FromResult(string.Empty);
		}

		ConModeler.ConnectionPlugIn.CheckResultsData? checkResultsData = results;
		// If either the results or their TotalCapacity dictionary is null, the null-conditional
		// operators carry null through to list, and the null check below handles it.
		var dictionary = checkResultsData?.TotalCapacity;
		var nullable = dictionary?.Values.ToList();
		var list = nullable;
		// A null list and an empty list are treated the same way, and both produce no chapter at
		// all.
		if (list == null || !list.Any())
		{
			return Task.FromResult(string.Empty);
		}

		var stringBuilder = new StringBuilder();
		this.AddMainTable(stringBuilder, list);

		return Task.FromResult(stringBuilder.ToString());
	}

	private void AddMainTable(StringBuilder stringBuilder, IList<AnalysisCheckResData> currentResults)
	{
		// This fixed anchor lets other parts of the report link to this chapter.
		string chapterAnchor = "CheckTotalCapacity";
		string chapter = this.connectionChecksResourceProvider.GetString("AnalysisType_TotalCapacity");
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapter, chapterAnchor));

		// Each element of currentResults becomes one table row, and its cells are read through the
		// column definitions below.
		var mainTable = new SimpleTable(currentResults, this.GetTableColumnsDefinition());

		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
	}

	/// <summary>
	/// Each column pairs a property name on AnalysisCheckResData with a localized header and a
	/// converter that formats the cell. LoadCase is passed through the special-characters
	/// converter, and AppliedLoadPercentage is passed through the check-value converter under the
	/// Resistance header.
	/// </summary>
	private IEnumerable<TableColumnDefinition> GetTableColumnsDefinition()
	{
		var specialCharactersConverter = new SpecialCharactersConverter();
		var checkValueConverter = new CheckValueConverter();

		return new List<TableColumnDefinition>
		{
			new TableColumnDefinition("LoadCase", this.connectionChecksResourceProvider.GetString("Loads"), specialCharactersConverter),
			new TableColumnDefinition("AppliedLoadPercentage", this.connectionChecksResourceProvider.GetString("Resistance"), checkValueConverter),
		};
	}
}
