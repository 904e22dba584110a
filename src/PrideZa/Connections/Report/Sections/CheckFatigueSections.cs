using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Extensions;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
	/// <summary>
	/// Represents the fatigue sections check in the report.
	/// </summary>
	public class CheckFatigueSections : IReportSection
	{
		private readonly CultureInfo cultureInfo;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
		private readonly CheckResultsData results;
		private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
		private readonly ReportSetupData reportSetupData;
		private readonly ISymbolExplanationCollector symbolExplanationCollector;
		private readonly ITableManagerProvider tableManagerProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckFatigueSections"/> class.
		/// </summary>
		/// <param name="cultureInfo">The culture info.</param>
		/// <param name="connectionChecksResourceProvider">The connection checks resource provider.</param>
		/// <param name="results">The results of check.</param>
		/// <param name="analysisType">The analysis type.</param>
		/// <param name="reportSetupData">The report setup data.</param>
		/// <param name="symbolExplanationCollector">The symbol explanation collector.</param>
		/// <param name="tableManagerProvider">The table manager provider.</param>
		public CheckFatigueSections(
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CheckResultsData results,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			ReportSetupData reportSetupData,
			ISymbolExplanationCollector symbolExplanationCollector,
			ITableManagerProvider tableManagerProvider)
		{
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.results = results;
			this.analysisType = analysisType;
			this.reportSetupData = reportSetupData;
			this.symbolExplanationCollector = symbolExplanationCollector;
			this.tableManagerProvider = tableManagerProvider;
		}

		/// <summary>
		/// Builds the fatigue sections check section asynchronously.
		/// </summary>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <returns>The HTML string for the fatigue sections check section.</returns>
		public Task<string> BuildAsync(CancellationToken cancellationToken)
		{
			// This section is printed only for the fatigue analysis type; every other type returns
			// an empty string.
			if (this.analysisType != ConnectionHeaderData.AnalysisCheckType.FatigueCheck)
			{
				return Task.FromResult(string.Empty);
			}

			// A null results object or a missing fatigue map both give null here, and the section
			// is then skipped in the same way as an empty map.
			ICollection<FatigueCheckResData>? results = this.results?.FatigueSectionsChecks?.Values;

			if (results is null || results.Count == 0)
			{
				return Task.FromResult(string.Empty);
			}

			ReportTableManager reportTableManager = this.tableManagerProvider.GetFatigueSections();

			StringBuilder stringBuilder = new StringBuilder();

			var header = this.connectionChecksResourceProvider.GetString("FatigueSections");
			var anchor = "CheckFatigueSections";
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, header, anchor));

			SimpleTable table = new SimpleTable(results, reportTableManager.GetMainTableColumnDefinitions());

			// Write the table content to the stringBuilder.
			stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(table, this.cultureInfo));

			// The table is registered for shared explanations even when a separate explanation
			// table is also written just below.
			this.symbolExplanationCollector.Add(new[] { table });

			// With separated explanations, the explanation is written directly under this table
			// and reuses the section anchor.
			if (this.reportSetupData.IsExplanationTableSeparated())
			{
				ConnReportHelper.AddExplanations(table, anchor, stringBuilder, this.cultureInfo, this.connectionChecksResourceProvider);
			}

			return Task.FromResult(stringBuilder.ToString());
		}
	}
}
