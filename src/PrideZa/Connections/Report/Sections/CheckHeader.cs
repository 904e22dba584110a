/*
 * Writes only the chapter header that opens the check part of the report, titled by the Check
 * resource string and anchored with the class name.
 */
namespace PrideZa.Connections.Report.Sections
{
    using ConModeler.ConnectionPlugIn;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.ReportTools;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Check header report section.
    /// </summary>
    public class CheckHeader : IReportSection
    {
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly CheckResultsData results;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckHeader"/> class.
        /// </summary>
        /// <param name="connectionChecksResourceProvider">Resource provider.</param>
        /// <param name="results">Results of check.</param>
        public CheckHeader(IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData results)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.results = results;
        }

        /// <inheritdoc/>
        public Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // Without check results there is no check chapter, so an empty string is returned and
            // no header is written.
            if (this.results == null)
                return Task.FromResult(string.Empty);

            var sb = new StringBuilder();

            string chapterTitle = this.connectionChecksResourceProvider.GetString("Check");
            string anchorString = nameof(CheckHeader);
            // The header has no body. It is passed 2 as its first argument, while the fatigue weld
            // sections pass 3.
            sb.Append(ProtocolHelpers.WriteChapterHeader(2, chapterTitle, anchorString));

            // Nothing asynchronous happens here; the string is wrapped in a completed task.
            return Task.FromResult(sb.ToString());
        }
    }
}
