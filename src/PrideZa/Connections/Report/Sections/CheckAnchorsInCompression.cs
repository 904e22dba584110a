/*
 * Builds the report section for anchors checked in compression as one string, using the
 * BoltsAnchorCompression results. Fatigue analysis and missing or empty results both return an
 * empty string. Otherwise BuildAsync writes a main table, then a design data table if the table
 * manager has design data. It adds a separate explanation table if the setup asks for one, and
 * formula chapters if the code type supports anchor checks. Each table written goes into
 * printedTables, which the explanation table and the symbol explanation collector read afterwards,
 * so tables are always added first.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.Connections.Report.Sections;

using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Section report with informations about anchors in compression.
/// </summary>
public class CheckAnchorsInCompression : IReportSection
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
	private readonly CodeType codeType;
	/// <summary>
	/// Every SimpleTable this instance has written, in output order, read by the explanation table
	/// and the collector. Nothing here clears it, so repeated calls on one instance add to the same
	/// list.
	/// </summary>
	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="CheckAnchorsInCompression"/> class.
	/// </summary>
	/// <param name="cultureInfo">The culture info to use for formatting.</param>
	/// <param name="connectionChecksResourceProvider">The connection checks resource provider to use.</param>
	/// <param name="results">The result container with informations about behavior usually in connection ex. weld.</param>
	/// <param name="analysisType">The <see cref="ConnectionHeaderData.AnalysisCheckType"/>.</param>
	/// <param name="reportSetupData">The report setup data.</param>
	/// <param name="codeObjFactory">The code object factory.</param>
	/// <param name="connectionModel">The connection model.</param>
	/// <param name="imagesForRowsProvider">The images for rows provider.</param>
	/// <param name="symbolExplanationCollector">The collector to store information about printed symbols.</param>
	/// <param name="tableManagerProvider">Instance of <see cref="ITableManagerProvider"/> to get required table manager.</param>
	/// <param name="codeType">The used code type.</param>
	public CheckAnchorsInCompression(
		CultureInfo cultureInfo,
		IConnectionChecksResourceProvider connectionChecksResourceProvider,
		CheckResultsData results,
		ConnectionHeaderData.AnalysisCheckType analysisType,
		ReportSetupData reportSetupData,
		ICodeObjFactory codeObjFactory,
		IConnectionModel connectionModel,
		IImagesForRowsProvider imagesForRowsProvider,
		ITableManagerProvider tableManagerProvider,
		ISymbolExplanationCollector symbolExplanationCollector,
		CodeType codeType)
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
		this.codeType = codeType;

		this.printedTables = new List<SimpleTable>();
	}

	/// <inheritdoc/>
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// Null results or a null compression dictionary fall back to an empty list, which then
		// joins the fatigue case in the early empty return.
		List<BoltCheckResData>? currentResults = this.results?.BoltsAnchorCompression?.Values.ToList() ?? new List<BoltCheckResData>();
		// Under fatigue analysis this section writes nothing, whatever the compression results
		// contain.
		if (currentResults is null || currentResults.Count == 0 || this.analysisType == ConnectionHeaderData.AnalysisCheckType.Fatigue)
		{
			return Task.FromResult(string.Empty);
		}

		// The compression-specific manager supplies the columns for both tables; if there is none,
		// the section is empty.
		ReportTableManager? reportTableManager = this.tableManagerProvider.GetAnchorsInCompression(currentResults);
		if (reportTableManager is null)
		{
			return Task.FromResult(string.Empty);
		}

		StringBuilder stringBuilder = new();

		IList<BoltCheckResData> designDataResults = this.GetDesignDataResults(currentResults);

		// The list is passed as it is; conversion to BaseCheckResData happens only when the row
		// images are built.
		this.AddMainTable(stringBuilder, reportTableManager, currentResults);
		this.AddDesignDataTable(stringBuilder, designDataResults, reportTableManager);
		// Explanations must follow both tables, because they read printedTables as it stands at
		// this point.
		if (this.reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
		{
			this.AddExplanations(stringBuilder);
		}

		// Formulas
		if (this.codeType.IsCheckOfAnchorsImplemented())
		{
			// Formula chapters depend only on the code type supporting anchor checks, not on any
			// table being printed.
			this.AddFormulas(stringBuilder, currentResults);
		}

		// The collector is handed the complete list after all tables and explanations are written.
		this.symbolExplanationCollector.Add(this.printedTables);
		return Task.FromResult(stringBuilder.ToString());
	}

	private IList<BoltCheckResData> GetDesignDataResults(
		IList<BoltCheckResData> currentResults)
	{
		return ChecksHelper.GetDesignDataResults(currentResults);
	}

	private void AddMainTable(
		StringBuilder stringBuilder,
		ReportTableManager reportTableManager,
		IList<BoltCheckResData> currentResults)
	{
		string? mainTableHeader = this.GetMainTableHeader();
		string id = "AnchorsInCompressionMainTable";
		// Level 3 makes this the section's top chapter; the design data and formula chapters sit
		// beneath it at level 4.
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, mainTableHeader, id));

		// Rows keep the results' order, with no alternating background and with images attached
		// per row.
		SimpleTable mainTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
		{
			UseAlternatingRowBackground = false,
			ImagesForRows = this.GetImagesForRows(currentResults),
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(mainTable, this.cultureInfo));
		this.printedTables.Add(mainTable);
	}

	private string GetMainTableHeader()
	{
		// If AreAnchorsTensionedAndCompressed is true, the compression caption separates this
		// heading from the tension section's; otherwise both sections use AnchorsCaption.
		if (!this.results.AreAnchorsTensionedAndCompressed())
		{
			return this.connectionChecksResourceProvider.GetString("AnchorsCaption");
		}
		else
		{
			return this.connectionChecksResourceProvider.GetString("AnchorsCaptionComp");
		}
	}

	private IImagesForRows GetImagesForRows(IList<BoltCheckResData> currentResults)
	{
		string? shapeTitle = this.connectionChecksResourceProvider.GetString("ShapeCaption");

		return ChecksHelper.GetImagesForRows(
			this.imagesForRowsProvider,
			currentResults.OfType<BaseCheckResData>().ToArray(),
			this.connectionModel,
			shapeTitle);
	}

	private void AddDesignDataTable(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager)
	{
		// The empty dictionary gives the design table no additional explanations.
		this.AddDesignDataTableBase(
			stringBuilder,
			designDataResults,
			reportTableManager,
			new Dictionary<object, string>());
	}

	private void AddDesignDataTableBase(
		StringBuilder stringBuilder,
		IList<BoltCheckResData> designDataResults,
		ReportTableManager reportTableManager,
		Dictionary<object, string> additionalExplanations)
	{
		// Without design data, neither header nor table is written, and only the main table stays
		// in printedTables.
		if (!reportTableManager.IsAnyDesignTableData())
		{
			return;
		}

		string? designDataTableHeader = this.connectionChecksResourceProvider.GetString("DesignData");
		string id = "AnchorsInCompressionDesignDataTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, designDataTableHeader, id));

		SimpleTable designTable = new SimpleTable(designDataResults, reportTableManager.GetDesignDataTableColumnDefinitions(), additionalExplanations)
		{
			UseAlternatingRowBackground = false,
		};

		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(designTable, this.cultureInfo));
		this.printedTables.Add(designTable);
	}

	private void AddExplanations(StringBuilder stringBuilder)
	{
		string? explanationHeader = this.connectionChecksResourceProvider.GetString("Explanation");
		string id = "AnchorsInCompressionExplanation";
		// Writes one explanation table for every table printed so far, under its own
		// compression-specific id.
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, explanationHeader, id, this.cultureInfo));
	}

	private void AddFormulas(StringBuilder stringBuilder, IList<BoltCheckResData> currentResults)
	{
		// Example with four non-null results: AllResults gives four formula chapters, NoFormulas
		// gives none, and ExtremeResultOnly gives what ChecksHelper selects. Any other enum value
		// throws SwitchExpressionException.
		IEnumerable<BoltCheckResData> resultsToPrint = this.reportSetupData.Formulas switch
		{
			ReportSetupData.eFormulas.NoFormulas => Array.Empty<BoltCheckResData>(),
			ReportSetupData.eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
			ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x is not null),
			_ => throw new SwitchExpressionException(this.reportSetupData.Formulas),
		};

		foreach (BoltCheckResData result in resultsToPrint)
		{
			this.AppendFormulasForResult(stringBuilder, result);
		}
	}

	private static IEnumerable<BoltCheckResData> GetExtremeResultOnly(IList<BoltCheckResData> currentResults)
	{
		return ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults);
	}

	private void AppendFormulasForResult(StringBuilder stringBuilder, BoltCheckResData result)
	{
		string? shearScreenTitle = this.connectionChecksResourceProvider.GetString("DetailResultFor");
		// DetailResultFor is used as a format string with the result name as {0}; string.Format
		// throws if the resource is null.
		string title = string.Format(shearScreenTitle, result.Name);
		string id = "AnchorsInCompressionFormulas";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, id));
		// Requests the compression output type rather than AnchorsStressResults, so the factory
		// can return a generator for compression results.
		FormulasGenerator formulasGenerator = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.AnchorsStressResultsInCompression);
		stringBuilder.Append(formulasGenerator.GetFormulas(result));
	}
}
