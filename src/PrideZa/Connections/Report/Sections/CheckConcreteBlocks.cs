using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Extensions;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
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
    /// Represents the concrete blocks check in the report.
    /// </summary>
    public class CheckConcreteBlocks : IReportSection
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

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckConcreteBlocks"/> class.
        /// </summary>
        /// <param name="cultureInfo">The culture info.</param>
        /// <param name="connectionChecksResourceProvider">The connection checks resource provider.</param>
        /// <param name="results">The results of check.</param>
        /// <param name="analysisType">The analysis type.</param>
        /// <param name="reportSetupData">The report setup data.</param>
        /// <param name="codeObjFactory">The code object factory.</param>
        /// <param name="tableManagerProvider">The table manager provider.</param>
        /// <param name="symbolExplanationCollector">The symbol explanation collector.</param>
        public CheckConcreteBlocks(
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

        /// <summary>
        /// Builds the concrete blocks check section asynchronously.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The HTML string for the concrete blocks check section.</returns>
        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            var currentResults = results?.ConcreteBlocks?.Values?.ToList();
            // Concrete block checks are left out of fatigue reports, as well as when there are no
            // block results at all.
            if (currentResults == null || currentResults.Count == 0 || analysisType == ConnectionHeaderData.AnalysisCheckType.FatigueCheck)
            {
                return Task.FromResult(string.Empty);
            }

            var reportTableManager = tableManagerProvider.GetConcreteBlocks(currentResults);

            // A null table manager from the provider means there is nothing to print, so the
            // section stays empty.
            if (reportTableManager == null)
            {
                return Task.FromResult(string.Empty);
            }

            var stringBuilder = new StringBuilder();

            // Add main table and optional explanation table.
            AddMainTable(stringBuilder, reportTableManager, currentResults);

            // This section's explanation table is written here only in the separated mode; in the
            // summary mode the collected tables below are explained once, in the shared table.
            if (reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
            {
                AddExplanations(stringBuilder);
            }

            // Add formulas section if needed.
            AddFormulas(stringBuilder, currentResults);

            // The printed tables are handed to the collector after all output is written, so
            // shared explanations can cover every table this section printed.
            this.symbolExplanationCollector.Add(printedTables);

            return Task.FromResult(stringBuilder.ToString());
        }

        /// <summary>
        /// Adds the main table for concrete blocks check to the string builder.
        /// </summary>
        /// <param name="stringBuilder">The string builder to which the HTML content will be appended.</param>
        /// <param name="reportTableManager">The table manager for the report.</param>
        /// <param name="currentResults">The current set of concrete block.</param>
        private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<ConcreteBlockCheckResData> currentResults)
        {
            var header = this.connectionChecksResourceProvider.GetString("ConcreteBlock");
            var anchor = "ConcreteBlocksMainTable";
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, header, anchor));

            var table = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
            {
                UseAlternatingRowBackground = false
            };

            // Write the table content to the stringBuilder.
            stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(table, this.cultureInfo));

            this.printedTables.Add(table);
        }

        /// <summary>
        /// Adds explanations to the string builder.
        /// </summary>
        /// <param name="stringBuilder">The string builder.</param>
        private void AddExplanations(StringBuilder stringBuilder)
        {
            var explanationHeaderString = this.connectionChecksResourceProvider.GetString("Explanation");
            var anchorExplanation = "ConcreteBlocksExplanation";
            stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, explanationHeaderString, anchorExplanation, this.cultureInfo));
        }

        /// <summary>
        /// Adds the formulas section to the string builder.
        /// </summary>
        private void AddFormulas(StringBuilder stringBuilder, IList<ConcreteBlockCheckResData> currentResults)
        {
            // Chooses which block results get detailed formulas: none, only the extreme result by
            // maximum unity check, or every non-null result. A new enum value without a branch
            // throws here instead of being skipped silently.
            IEnumerable<ConcreteBlockCheckResData> resultsForFormulas = this.reportSetupData.Formulas switch
            {
                ReportSetupData.eFormulas.NoFormulas => [],
                ReportSetupData.eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
                ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x is not null),
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(this.reportSetupData.Formulas)
            };

            foreach (ConcreteBlockCheckResData result in resultsForFormulas)
            {
                this.AppendFormulasForResult(stringBuilder, result);
            }
        }

        private static IEnumerable<ConcreteBlockCheckResData> GetExtremeResultOnly(IList<ConcreteBlockCheckResData> currentResults)
        {
            return ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults);
        }

        private void AppendFormulasForResult(StringBuilder stringBuilder, ConcreteBlockCheckResData result)
        {
            // The resource string must contain a {0} placeholder, which receives the block name.
            var headerString = string.Format(this.connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
            // Every block's formula header uses the same anchor, so several results in AllResults
            // mode produce duplicate anchors.
            var anchor = "ConcreteBlocksFormulas";
            stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, headerString, anchor));

            FormulasGenerator generator = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.ConcreteBlocks);
            stringBuilder.Append(generator.GetFormulas(result));
        }
    }
}
