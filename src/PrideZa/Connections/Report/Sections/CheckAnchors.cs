/*
 * Builds the anchor check section of a connection report as one HTML-like string from the check
 * results. BuildAsync takes one of two synchronous paths. Fatigue analysis writes only a main
 * table of the fatigue anchor checks. Any other analysis writes a main table, a design data table
 * if the table manager has design data, a separate explanation table if the setup asks for one,
 * and formula chapters if the code type supports anchor checks. Each table written is added to
 * printedTables, which the explanation table and the symbol explanation collector read later, so
 * tables must be added before either of them uses the list.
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
using PrideZa.Connections.Report.Extensions;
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
/// Section report with informations about anchors.
/// </summary>
public class CheckAnchors : IReportSection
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
	/// Every SimpleTable this instance has written, in output order. AddExplanations and the symbol
	/// explanation collector both read it. Nothing here clears it, so it keeps growing across calls
	/// on the same instance.
	/// </summary>
	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="CheckAnchors"/> class.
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
	public CheckAnchors(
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
		// Fatigue checks are kept in their own collection and get only a main table. Every other
		// analysis type takes the full path through BuildTable.
		if (this.analysisType == ConnectionHeaderData.AnalysisCheckType.Fatigue)
		{
			// The text is built synchronously on the caller's thread, and Task.FromResult returns
			// a task that is already complete.
			return Task.FromResult(this.BuildFatigueTable());
		}
		else
		{
			return Task.FromResult(this.BuildTable());
		}
	}

	private string BuildTable()
	{
		// A null results object or a null BoltsAnchor dictionary falls back to an empty list. Both
		// cases end in the empty-string return below instead of an exception.
		List<BoltCheckResData>? currentResults = this.results?.BoltsAnchor?.Values.ToList() ?? new List<BoltCheckResData>();
		if (currentResults is null || currentResults.Count == 0)
		{
			return string.Empty;
		}

		// The manager picked for these results supplies the column definitions of both the main
		// and the design data table. Without a manager the section renders as empty.
		ReportTableManager? reportTableManager = this.tableManagerProvider.GetAnchors(currentResults);
		if (reportTableManager is null)
		{
			return string.Empty;
		}

		StringBuilder stringBuilder = new();

		IList<BoltCheckResData> designDataResults = this.GetDesignDataResults(currentResults);

		// OfType widens each entry to BaseCheckResData and also drops null entries, so a null
		// result gets no row in the main table.
		this.AddMainTable(stringBuilder, reportTableManager, currentResults.OfType<BaseCheckResData>().ToArray());
		this.AddDesignDataTable(stringBuilder, designDataResults, reportTableManager);

		// This must come after both tables are written, because the explanation table covers only
		// what printedTables holds at that moment.
		if (this.reportSetupData.ExplanationTableType == ReportSetupData.eExplanationTable.SeparatedExplanation)
		{
			this.AddExplanations(stringBuilder);
		}

		// Formulas
		if (this.codeType.IsCheckOfAnchorsImplemented())
		{
			// Formula chapters appear only when the code type reports anchor checks as
			// implemented; tables and explanations are written regardless.
			this.AddFormulas(stringBuilder, currentResults);
		}

		// The collector gets the finished list, which includes the design table only if that table
		// was actually printed.
		this.symbolExplanationCollector.Add(this.printedTables);

		return stringBuilder.ToString();
	}

	private IList<BoltCheckResData> GetDesignDataResults(IList<BoltCheckResData> currentResults)
	{
		return ChecksHelper.GetDesignDataResults(currentResults);
	}

	private void AddMainTable(
		StringBuilder stringBuilder,
		ReportTableManager reportTableManager,
		IList<BaseCheckResData> currentResults)
	{
		string? mainTableHeader = this.GetMainTableHeader();
		string id = "AnchorsMainTable";
		// Level 3 makes this the section's top chapter; the design data and formula chapters use
		// level 4 beneath it.
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, mainTableHeader, id));

		// Rows follow the order of the results. Alternating backgrounds are switched off, and row
		// images are built from the connection model.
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
		// If AreAnchorsTensionedAndCompressed is true, the tension-specific caption keeps this
		// heading apart from the compression section's heading; otherwise the shared
		// AnchorsCaption is used.
		if (!this.results.AreAnchorsTensionedAndCompressed())
		{
			return this.connectionChecksResourceProvider.GetString("AnchorsCaption");
		}
		else
		{
			return this.connectionChecksResourceProvider.GetString("AnchorsCaptionTens");
		}
	}

	private IImagesForRows GetImagesForRows(IList<BaseCheckResData> currentResults)
	{
		string? shapeTitle = this.connectionChecksResourceProvider.GetString("ShapeCaption");

		return ChecksHelper.GetImagesForRows(
					this.imagesForRowsProvider,
					currentResults,
					this.connectionModel,
					shapeTitle);
	}

	private void AddDesignDataTable(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager)
	{
		// An empty dictionary means the design table gets no additional explanations.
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
		// Without design data, neither the header nor the table is written, and printedTables
		// keeps only the main table.
		if (!reportTableManager.IsAnyDesignTableData())
		{
			return;
		}

		string? designDataTableHeader = this.connectionChecksResourceProvider.GetString("DesignData");
		string id = "AnchorsDesignDataTable";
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
		string id = "AnchorsExplanation";
		// Builds one explanation table from every table in printedTables.
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, explanationHeader, id, this.cultureInfo));
	}

	private void AddFormulas(StringBuilder stringBuilder, IList<BoltCheckResData> currentResults)
	{
		// Example with three results, one of them null: AllResults gives two formula chapters,
		// NoFormulas gives none, and ExtremeResultOnly gives whatever ChecksHelper selects. An
		// enum value outside these three throws SwitchExpressionException.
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
		// The DetailResultFor resource is used as a composite format string with the result name
		// as argument {0}. string.Format throws if that resource is null.
		string title = string.Format(shearScreenTitle, result.Name);
		string id = "AnchorsFormulas";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, id));
		// For each result, the generator for the anchor stress output type is fetched from the
		// code object factory and renders that one result's formulas.
		FormulasGenerator formulasGenerator = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.AnchorsStressResults);
		stringBuilder.Append(formulasGenerator.GetFormulas(result));
	}

	private string BuildFatigueTable()
	{
		// A null results object, a null fatigue dictionary or an empty one all return an empty
		// section.
		var currentResults = this.results?.FatigueAnchorChecks?.Values;
		if (currentResults is null || currentResults.Count == 0)
		{
			return string.Empty;
		}

		// Unlike BuildTable, the manager is requested with an empty list; the fatigue results
		// themselves go only to the main table.
		ReportTableManager? reportTableManager = this.tableManagerProvider.GetAnchors(new List<BoltCheckResData>());
		if (reportTableManager is null)
		{
			return string.Empty;
		}

		StringBuilder stringBuilder = new();

		// Fatigue output is just the main table: no design data table and no formulas.
		this.AddMainTable(stringBuilder, reportTableManager, currentResults.OfType<BaseCheckResData>().ToArray());
		// Here the collector gets the list before the explanation table is written; by then the
		// list already holds its only table.
		this.symbolExplanationCollector.Add(this.printedTables);

		if (this.reportSetupData.IsExplanationTableSeparated())
		{
			this.AddExplanations(stringBuilder);
		}

		return stringBuilder.ToString();
	}
}
