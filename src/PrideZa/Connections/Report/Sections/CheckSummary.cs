/*
 * Builds the summary chapter of the check report. Each entry in the results' Summary values
 * becomes a culture-aware row. The rows are written as a level-3 chapter header followed by a
 * simple table whose columns come from the summary table manager. The work is synchronous and is
 * returned as an already completed task.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
    public class CheckSummary : IReportSection
    {
        private readonly System.Globalization.CultureInfo cultureInfo;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Null is allowed and yields an empty section.
        /// </summary>
        private readonly CheckResultsData? results;
        private readonly ITableManagerProvider tableManagerProvider;

        public CheckSummary(
            System.Globalization.CultureInfo cultureInfo,
            IConnectionChecksResourceProvider connectionChecksResourceProvider,
            CheckResultsData? results,
            ITableManagerProvider tableManagerProvider)
        {
            this.cultureInfo = cultureInfo;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.results = results;
            this.tableManagerProvider = tableManagerProvider;
        }

        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // A null results object or a null Summary leaves the list null, which is handled the
            // same way as an empty list below.
            List<SummaryTableRow>? currentResults = results?.Summary?.Values.Select(x => new SummaryTableRow(this.cultureInfo, x)).ToList();
            if (currentResults == null || currentResults.Count == 0)
            {
                return Task.FromResult(string.Empty);
            }

            // Without a table manager there are no column definitions, so nothing is written.
            var reportTableManager = tableManagerProvider.GetSummary();
            if (reportTableManager == null)
            {
                return Task.FromResult(string.Empty);
            }

            StringBuilder stringBuilder = new StringBuilder();

            AddMainTable(stringBuilder, reportTableManager, currentResults);

            return Task.FromResult(stringBuilder.ToString());
        }

        private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<SummaryTableRow> currentResults)
        {
            string chapterName = connectionChecksResourceProvider.GetString("Summary");
            string chapterKey = "SummaryMainTable";
            // The fixed key SummaryMainTable identifies the chapter, while its visible name comes
            // from the localized Summary resource.
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, chapterName, chapterKey));

            // Alternating row backgrounds are turned off for this table. Rows keep the enumeration
            // order of the Summary values.
            SimpleTable simpleTableDefinition = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
            {
                UseAlternatingRowBackground = false
            };
            stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTableDefinition, cultureInfo));
        }
    }
}
