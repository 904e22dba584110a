/*
 * Renders the buckling part of a connection check report as one markup string containing a single
 * table and nothing else. Unsupported analysis types and missing results give an empty string.
 * When the analysis type is supported but no buckling results exist, a heading with a bold "not
 * calculated" note is returned instead. Unlike the bolt and base plate sections, it keeps no list
 * of printed tables and passes nothing to a symbol explanation collector. The task is already
 * completed when returned, and the cancellation token is ignored.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public class CheckBuckling : IReportSection
{
    private readonly CultureInfo cultureInfo;

    private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

    private readonly CheckResultsData results;
    private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
    private readonly ITableManagerProvider tableManagerProvider;

    public CheckBuckling(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData results, ConnectionHeaderData.AnalysisCheckType analysisType, ITableManagerProvider tableManagerProvider)
    {
        this.cultureInfo = cultureInfo;
        this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        this.results = results;
        this.analysisType = analysisType;
        this.tableManagerProvider = tableManagerProvider;
    }

    /// <summary>
    /// Only AllNormative, FrameAnalytical and CompleteAnalytical report buckling; every other kind,
    /// including the stress, stiffness and other kinds a connection is checked by, reports none.
    /// </summary>
    public static bool IsAnalysisTypeSupported(ConnectionHeaderData.AnalysisCheckType analysisCheckType)
    {
        return analysisCheckType switch
        {
            ConnectionHeaderData.AnalysisCheckType.AllNormative => true,
            ConnectionHeaderData.AnalysisCheckType.FrameAnalytical => true,
            ConnectionHeaderData.AnalysisCheckType.CompleteAnalytical => true,
            ConnectionHeaderData.AnalysisCheckType.DesignDataOnly => false,
            ConnectionHeaderData.AnalysisCheckType.Ductility => false,
            ConnectionHeaderData.AnalysisCheckType.Fatigue => false,
            ConnectionHeaderData.AnalysisCheckType.FrameNormativeAll => false,
            ConnectionHeaderData.AnalysisCheckType.FrameNormativePlates => false,
            _ => false,
        };
    }

    public Task<string> BuildAsync(CancellationToken cancellationToken)
    {
        // An unsupported analysis type or a null results object gives no section at all, not even
        // the note.
        if (!IsAnalysisTypeSupported(this.analysisType) || this.results is null)
        {
            return Task.FromResult(string.Empty);
        }

        List<BucklingCheckData>? currentResults = this.results?.Bucklings?.Values?.ToList();

        // Null when Bucklings or its Values is missing; both that and an empty list lead to the
        // note.
        if (currentResults is null || currentResults.Count == 0)
        {
            // A supported analysis without buckling data still gets a visible heading and note,
            // rather than silently disappearing.
            return Task.FromResult(this.GetBucklingNotCalculatedNote());
        }

        ReportTableManager? reportTableManager = this.tableManagerProvider.GetBuckling();

        if (reportTableManager is null)
        {
            // A missing table manager gives an empty string, so no note is shown.
            return Task.FromResult(string.Empty);
        }

        StringBuilder stringBuilder = new StringBuilder();

        this.AddMainTable(stringBuilder, reportTableManager, currentResults);

        return Task.FromResult(stringBuilder.ToString());
    }

    private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<BucklingCheckData> currentResults)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("Buckling");
        string sectionIdentifier = "BucklingMainTable";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, headingText, sectionIdentifier));

        // This table is not added to any shared list, so no explanation table or symbol collection
        // follows from it.
        SimpleTable mainTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions()) { UseAlternatingRowBackground = false };

        stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
    }

    /// <summary>
    /// Uses the same level-3 Buckling heading as the table path, with a different section
    /// identifier.
    /// </summary>
    private string GetBucklingNotCalculatedNote()
    {
        StringBuilder stringBuilder = new StringBuilder();
        string headingText = this.connectionChecksResourceProvider.GetString("Buckling");
        string sectionIdentifier = "BucklingNotCalculatedNote";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, headingText, sectionIdentifier));

        string bucklingNotCalculated = this.connectionChecksResourceProvider.GetString("BucklingNotCalculated");
        // The localized text is placed bold inside a div, after the heading and on its own line.
        stringBuilder.AppendLine($"<div><strong>{bucklingNotCalculated}</strong></div>");

        return stringBuilder.ToString();
    }
}
