/*
 * Renders the base plate shear part of a connection check report as one markup string. The string
 * holds a level-3 heading with the results table, an optional separate explanation table, and then
 * level-4 formula details for the results picked by the report setup. BuildAsync runs these steps
 * in order. AddMainTable records each table it writes in printedTables, and both the explanation
 * table and the symbol explanation collector read that list, so the table has to be written first.
 * All work is synchronous: the returned task is already completed and the cancellation token is
 * never read.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public class CheckBasePlatesShear : IReportSection
{
    private readonly CultureInfo cultureInfo;

    private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

    private readonly CheckResultsData results;
    private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
    private readonly ReportSetupData reportSetupData;
    private readonly ICodeObjFactory codeObjFactory;
    private readonly ITableManagerProvider tableManagerProvider;
    private readonly ISymbolExplanationCollector symbolExplanationCollector;
    /// <summary>
    /// Tables this instance has written so far. AddMainTable fills it; AddExplanations and the
    /// symbol explanation collector read it afterwards.
    /// </summary>
    private readonly IList<SimpleTable> printedTables;

    public CheckBasePlatesShear(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData results, ConnectionHeaderData.AnalysisCheckType analysisType, ReportSetupData reportSetupData, ICodeObjFactory codeObjFactory, ITableManagerProvider tableManagerProvider, ISymbolExplanationCollector symbolExplanationCollector)
    {
        this.cultureInfo = cultureInfo;
        this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        this.results = results;
        this.analysisType = analysisType;
        this.reportSetupData = reportSetupData;
        this.codeObjFactory = codeObjFactory;
        this.tableManagerProvider = tableManagerProvider;
        this.symbolExplanationCollector = symbolExplanationCollector;
        this.printedTables = new List<SimpleTable>();
    }

    public Task<string> BuildAsync(CancellationToken cancellationToken)
    {
        // The null-conditional chain gives null when results, BasePlateShear or its Values is
        // missing. The values are copied into a list once, so the table and the formula step work
        // on the same sequence.
        List<BasePlateShearCheckResData>? currentResults = this.results?.BasePlateShear?.Values?.ToList();

        // Fatigue analysis shows no base plate shear section. A missing or empty result set
        // likewise makes the section an empty string.
        if (currentResults is null || currentResults.Count == 0 || this.analysisType == ConnectionHeaderData.AnalysisCheckType.Fatigue)
        {
            return Task.FromResult(string.Empty);
        }

        // Unlike some other sections, the table manager is built from the results themselves. If
        // no manager is returned, the section is also empty.
        ReportTableManager? reportTableManager = this.tableManagerProvider.GetBasePlatesShear(currentResults);

        if (reportTableManager is null)
        {
            return Task.FromResult(string.Empty);
        }

        StringBuilder stringBuilder = new StringBuilder();

        this.AddMainTable(stringBuilder, reportTableManager, currentResults);

        // Explanations are written only for the SeparatedExplanation setting. They must come after
        // AddMainTable because they are built from printedTables.
        if (this.reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
        {
            this.AddExplanations(stringBuilder);
        }

        this.AddFormulas(stringBuilder, currentResults);

        // Every table printed by this section is passed on, whatever the explanation setting.
        this.symbolExplanationCollector.Add(this.printedTables);

        return Task.FromResult(stringBuilder.ToString());
    }

    private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<BasePlateShearCheckResData> currentResults)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("BasePlateShear");
        string sectionIdentifier = "BasePlatesShearMainTable";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, headingText, sectionIdentifier));

        SimpleTable mainTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions()) { UseAlternatingRowBackground = false };

        stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
        this.printedTables.Add(mainTable);
    }

    private void AddExplanations(StringBuilder stringBuilder)
    {
        string headingText = this.connectionChecksResourceProvider.GetString("Explanation");
        string sectionIdentifier = "BasePlatesShearExplanation";
        stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, headingText, sectionIdentifier, this.cultureInfo));
    }

    private void AddFormulas(StringBuilder stringBuilder, IList<BasePlateShearCheckResData> currentResults)
    {
        // NoFormulas gives an empty sequence, so no detail headings appear. ExtremeResultOnly
        // hands the choice to ChecksHelper. AllResults keeps every non-null entry in list order.
        IEnumerable<BasePlateShearCheckResData> filteredResults = this.reportSetupData.Formulas switch
        {
            ReportSetupData.eFormulas.NoFormulas => [],
            ReportSetupData.eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
            ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x != null),
        };

        foreach (BasePlateShearCheckResData result in filteredResults)
        {
            this.AppendFormulasForResult(stringBuilder, result);
        }
    }

    private static IEnumerable<BasePlateShearCheckResData> GetExtremeResultOnly(IList<BasePlateShearCheckResData> currentResults)
    {
        return ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults);
    }

    private void AppendFormulasForResult(StringBuilder stringBuilder, BasePlateShearCheckResData result)
    {
        // The localized DetailResultFor text is used as a format string with result.Name
        // substituted, giving one level-4 heading per result.
        string headingText = string.Format(this.connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
        string sectionIdentifier = "BasePlatesShearFormulas";
        stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, headingText, sectionIdentifier));
        // The generator is fetched for the BasePlatesShear output type for each result and renders
        // that result's formulas directly after its heading.
        var formulasGenerator = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.BasePlatesShear);
        stringBuilder.Append(formulasGenerator.GetFormulas(result));
    }
}
