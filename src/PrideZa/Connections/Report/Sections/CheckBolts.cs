/*
 * Renders the bolt part of a connection check report as one markup string, choosing between two
 * layouts by analysis type. For fatigue analysis it prints only a table of the fatigue bolt checks
 * and, if separated, their explanations. For every other type it prints the main bolt table with
 * shape images, a design data table, a warning listing bolts in bending, optional explanations and
 * per-result formulas. Tables are collected in printedTables as they are written; the explanation
 * table and the symbol explanation collector both read that list. The returned task is already
 * completed and the cancellation token is not used.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Extensions;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;

namespace PrideZa.Connections.Report.Sections;

public class CheckBolts : IReportSection
{
    private readonly CultureInfo cultureInfo;

    private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

    private readonly CheckResultsData results;
    private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
    private readonly ReportSetupData reportSetupData;
    private readonly ICodeObjFactory codeObjFactory;
    private readonly IConnectionModel connectionModel;
    private readonly IImagesForRowsProvider imagesForRowsProvider;
    private readonly ITableManagerProvider tableManagerProvider;
    private readonly ISymbolExplanationCollector symbolExplanationCollector;
    /// <summary>
    /// Filled by AddMainTable and AddDesignDataTableBase; it must be complete before
    /// AddExplanations runs or before being handed to the collector.
    /// </summary>
    private readonly IList<SimpleTable> printedTables;

    public CheckBolts(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData results, ConnectionHeaderData.AnalysisCheckType analysisType, ReportSetupData reportSetupData, ICodeObjFactory codeObjFactory, IConnectionModel connectionModel, IImagesForRowsProvider imagesForRowsProvider, ITableManagerProvider tableManagerProvider, ISymbolExplanationCollector symbolExplanationCollector)
    {
        this.cultureInfo = cultureInfo;
        this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        this.results = results;
        this.analysisType = analysisType;
        this.reportSetupData = reportSetupData;
        this.codeObjFactory = codeObjFactory;
        this.connectionModel = connectionModel;
        this.imagesForRowsProvider = imagesForRowsProvider;
        this.tableManagerProvider = tableManagerProvider;
        this.symbolExplanationCollector = symbolExplanationCollector;
        this.printedTables = new List<SimpleTable>();
    }

    public Task<string> BuildAsync(CancellationToken cancellationToken)
    {
        // Fatigue results live in FatigueBoltChecks rather than Bolts, so they take a separate,
        // shorter path.
        if (this.analysisType == ConnectionHeaderData.AnalysisCheckType.Fatigue)
        {
            return Task.FromResult(this.BuildFatigueTable());
        }

        return Task.FromResult(this.BuildTable());
    }

    private string BuildTable()
    {
        // Null when results, Bolts or its Values is missing; an empty or missing set gives an
        // empty section.
        List<BoltCheckResData>? currentResults = this.results?.Bolts?.Values?.ToList();

        if (currentResults is null || currentResults.Count == 0)
        {
            return string.Empty;
        }

        ReportTableManager? reportTableManager = this.tableManagerProvider.GetBolts();

        if (reportTableManager is null)
        {
            return string.Empty;
        }

        StringBuilder stringBuilder = new StringBuilder();

        // Only the rows chosen by ChecksHelper go into the design data table, while the main table
        // below gets every result.
        var boltResults = GetDesignDataResults(currentResults);

        // The results are upcast to BaseCheckResData so the fatigue path can reuse AddMainTable.
        // OfType also drops any null entries.
        this.AddMainTable(stringBuilder, reportTableManager, currentResults.OfType<BaseCheckResData>().ToArray());
        this.AddDesignDataTable(stringBuilder, boltResults, reportTableManager);

        // The warning sits after the tables and before the explanations. It reads results.Bolts
        // directly, which is fine because this point is reached only after Bolts was found
        // non-empty.
        this.AddWarningForBoltsInBending(stringBuilder);

        if (this.reportSetupData.IsExplanationTableSeparated())
        {
            this.AddExplanations(stringBuilder);
        }

        this.AddFormulas(stringBuilder, currentResults);

        // Called after AddExplanations here, and before it in BuildFatigueTable; in both paths
        // printedTables is already complete at that point.
        this.symbolExplanationCollector.Add(this.printedTables);

        return stringBuilder.ToString();
    }

    private static IList<BoltCheckResData> GetDesignDataResults(IList<BoltCheckResData> currentResults)
    {
        return ChecksHelper.GetDesignDataResults(currentResults);
    }

    private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<BaseCheckResData> currentResults)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("Bolts");
        string sectionIdentifier = "BoltsMainTable";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, headingText, sectionIdentifier));

        var mainTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
        {
            UseAlternatingRowBackground = false,
            ImagesForRows = this.GetImagesForRows(currentResults),
        };

        stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
        this.printedTables.Add(mainTable);
    }

    private IImagesForRows GetImagesForRows(IList<BaseCheckResData> currentResults)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("ShapeCaption");
        // The localized ShapeCaption text is passed along as the heading for the row images.
        return ChecksHelper.GetImagesForRows(this.imagesForRowsProvider, currentResults, this.connectionModel, headingText);
    }

    private void AddDesignDataTable(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager)
    {
        this.AddDesignDataTableBase(stringBuilder, designDataResults, reportTableManager, new Dictionary<object, string>());
    }

    private void AddDesignDataTableBase(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager, Dictionary<object, string> additionalExplanations)
    {
        // If the manager reports no design table data, nothing is written, not even the heading,
        // and printedTables is left unchanged.
        if (!reportTableManager.IsAnyDesignTableData())
        {
            return;
        }

        string headingText = this.connectionChecksResourceProvider.GetString("DesignData");
        string sectionIdentifier = "BoltsDesignDataTable";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, headingText, sectionIdentifier));

        // The additionalExplanations dictionary passed from AddDesignDataTable is always empty.
        SimpleTable mainTable = new SimpleTable(designDataResults, reportTableManager.GetDesignDataTableColumnDefinitions(), additionalExplanations) { UseAlternatingRowBackground = false };

        stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
        this.printedTables.Add(mainTable);
    }

    private void AddWarningForBoltsInBending(StringBuilder sb)
    {
        // Bolt dictionary keys whose results are flagged IsBoltInBending, in dictionary order. An
        // empty list means no warning is written.
        var boltsInBending = this.GetBoltsInBending();
        if (boltsInBending.Any())
        {
            // Each key is masked by ConnectionModelTools and prefixed with the bolt label, and the
            // labels are joined with commas. The localized "Bolts" text goes in front, followed by
            // the warning text.
            var labelsInBendings  = boltsInBending.Select(ID => ConnectionBasicConstants.BoltLabel + ConnectionModelTools.MaskNodeId(ID));
            string text = string.Join(", ", labelsInBendings);

            string boltLabel = this.connectionChecksResourceProvider.GetString("Bolts");
            text = boltLabel + ": " + text;

            // The AISC10 code type gets its own warning wording; every other code type shares the
            // general one.
            string warnText = this.results.CodeType != CodeType.AISC10
            ? FormulaHelpers.CommonFormulas.GetWarningForBoltsInBending(this.connectionChecksResourceProvider)
            : FormulaHelpers.CommonFormulas.GetWarningForBoltsInBendingAISC(this.connectionChecksResourceProvider);
            string warningMessage = $"{text} {warnText}";
            sb.Append(ProtocolHelpers.WriteWarningMessage(warningMessage));
        }
    }

    private IList<int> GetBoltsInBending()
    {
        IList<int> boltIDs = new List<int>();
        foreach (var b in this.results.Bolts)
        {
            if (b.Value.IsBoltInBending)
            {
                boltIDs.Add(b.Key);
            }
        }

        return boltIDs;
    }

    private void AddExplanations(StringBuilder stringBuilder)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("Explanation");
        string sectionIdentifier = "BoltsExplanation";
        stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, headingText, sectionIdentifier, this.cultureInfo));
    }

    private void AddFormulas(StringBuilder stringBuilder, IList<BoltCheckResData> currentResults)
    {
        // NoFormulas writes no details. ExtremeResultOnly defers to ChecksHelper. AllResults keeps
        // every non-null bolt result in list order.
        IEnumerable<BoltCheckResData> filteredResults = this.reportSetupData.Formulas switch
        {
            ReportSetupData.eFormulas.NoFormulas => [],
            ReportSetupData.eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
            ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x != null),
        };

        foreach (BoltCheckResData result in filteredResults)
        {
            this.AppendFormulasForResult(stringBuilder, result);
        }
    }

    private static IEnumerable<BoltCheckResData> GetExtremeResultOnly(IList<BoltCheckResData> currentResults)
    {
        return ChecksHelper.GetExtremeResultAsMaxUnityCheck<BoltCheckResData>(currentResults);
    }

    private void AppendFormulasForResult(StringBuilder stringBuilder, BoltCheckResData result)
    {
        // One level-4 heading per result, with result.Name substituted into the localized
        // DetailResultFor format.
        string headingText = string.Format(this.connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
        string sectionIdentifier = "BoltsFormulas";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, headingText, sectionIdentifier));
        var formulasGenerator = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.Bolts);
        stringBuilder.Append(formulasGenerator.GetFormulas(result));
    }

    private string BuildFatigueTable()
    {
        // Read straight from FatigueBoltChecks.Values without copying; a missing or empty
        // collection gives an empty section.
        var currentResults = this.results?.FatigueBoltChecks?.Values;
        if (currentResults is null || currentResults.Count == 0)
        {
            return string.Empty;
        }

        // The same bolt table manager as the normal path is used, so fatigue rows are shown with
        // the main bolt columns.
        ReportTableManager? reportTableManager = this.tableManagerProvider.GetBolts();
        if (reportTableManager is null)
        {
            return string.Empty;
        }

        StringBuilder stringBuilder = new StringBuilder();
        // The fatigue layout writes no design data table, bending warning or formulas.
        this.AddMainTable(stringBuilder, reportTableManager, currentResults.OfType<BaseCheckResData>().ToArray());

        this.symbolExplanationCollector.Add(this.printedTables);

        if (this.reportSetupData.IsExplanationTableSeparated())
        {
            this.AddExplanations(stringBuilder);
        }

        return stringBuilder.ToString();
    }
}
