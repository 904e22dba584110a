/*
 * Writes the weld-sections chapter of a fatigue check report as a string: a chapter header, a
 * table built from the fatigue weld results, and optionally an explanations block. All inputs
 * arrive through the constructor and are only read. BuildAsync does its work synchronously and
 * returns a completed task.
 */
namespace PrideZa.Connections.Report.Sections
{
    using ConModeler.ConnectionPlugIn;
    using SyneLin.OpenModel;
    using PrideZa.Connections.Report.Extensions;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.Connections.Report.Tables;
    using PrideZa.Connections.Report.Tools;
    using PrideZa.ReportTools;
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Fatigue weld section report section.
    /// </summary>
    public class CheckFatigueWeldSections : IReportSection
    {
        private readonly CultureInfo cultureInfo;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly CheckResultsData results;
        private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
        private readonly ReportSetupData reportSetupData;
        private readonly ISymbolExplanationCollector explanations;
        private readonly ITableManagerProvider tableManagerProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckFatigueWeldSections"/> class.
        /// </summary>
        /// <param name="cultureInfo">Culture info.</param>
        /// <param name="connectionChecksResourceProvider">Resource provider.</param>
        /// <param name="results">Results of check.</param>
        /// <param name="analysisType">Type of check.</param>
        /// <param name="reportSetupData">Report setup.</param>
        /// <param name="symbolExplanationCollector">Symbol collector.</param>
        /// <param name="tableManagerProvider">Table manager.</param>
        public CheckFatigueWeldSections(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData results, ConnectionHeaderData.AnalysisCheckType analysisType, ReportSetupData reportSetupData, ISymbolExplanationCollector symbolExplanationCollector, ITableManagerProvider tableManagerProvider)
        {
            this.cultureInfo = cultureInfo;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.results = results;
            this.analysisType = analysisType;
            this.reportSetupData = reportSetupData;
            this.explanations = symbolExplanationCollector;
            this.tableManagerProvider = tableManagerProvider;
        }

        /// <inheritdoc/>
        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // Any analysis type other than Fatigue produces an empty string, so this section adds
            // nothing to non-fatigue reports.
            if (this.analysisType != ConnectionHeaderData.AnalysisCheckType.Fatigue)
                return Task.FromResult(string.Empty);

            // The null-conditional chain yields null when either the results or their FatigueWelds
            // map is missing. Null and an empty collection both end the section with an empty
            // string, so no header is ever written without rows.
            var fatigueWelds = this.results?.FatigueWelds?.Values;
            if (fatigueWelds == null || fatigueWelds.Count == 0)
                return Task.FromResult(string.Empty);

            ReportTableManager tableManager = this.tableManagerProvider.GetFatigueWeldSections();
            var sb = new StringBuilder();
            string chapterTitle = this.connectionChecksResourceProvider.GetString("WeldSections");
            // The class name serves as the chapter anchor and is reused for the explanations
            // below, so both refer to the same anchor.
            string anchorString = nameof(CheckFatigueWeldSections);
            sb.Append(ProtocolHelpers.WriteChapterHeader(3, chapterTitle, anchorString));

            // Each fatigue weld value becomes a row, and the columns come from the fatigue weld
            // table manager fetched above.
            var table = new SimpleTable(fatigueWelds, tableManager.GetMainTableColumnDefinitions());
            sb.Append(ProtocolHelpers.WriteSimpleTable(table, this.cultureInfo));
            // The table is registered with the explanation collector on every non-empty build,
            // whether or not explanations are also written inline.
            this.explanations.Add(new NamedToolbarItem<SimpleTable>(table));

            // Explanations are appended here, directly after the table, only when the report setup
            // separates explanation tables.
            if (this.reportSetupData.IsExplanationTableSeparated())
            {
                ConnReportHelper.AddExplanations(table, anchorString, sb, this.cultureInfo, this.connectionChecksResourceProvider);
            }

            return Task.FromResult(sb.ToString());
        }
    }
}
