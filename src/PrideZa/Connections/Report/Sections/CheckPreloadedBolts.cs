/*
 * Builds the preloaded-bolt part of the report as text, except under resistance analysis.
 * BuildAsync writes a level-3 main table whose rows can carry images, and a level-4 design-data
 * table of representative rows. It also writes an explanation table when the setup selects the
 * default explanation mode, and formula chapters for the results chosen by the formula option.
 * Choosing the representative and extreme rows and building the row images are delegated to
 * ChecksHelper. Every table written is recorded in printedTables, which the explanation table
 * reads and which is finally passed to the symbol-explanation collector. Missing or empty results,
 * a resistance analysis, or no table manager produce an empty string.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Common;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;
using SyneLin.Connections.Model;
using PrideZa.SteelCommon.Translations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using static ConModeler.ConnectionPlugIn.ReportSetupData;

namespace PrideZa.Connections.Report.Sections;

/// <summary>
/// Represents part of report with preloaded bolts checks.
/// </summary>
public class CheckPreloadedBolts : IReportSection
{
	private CultureInfo _cultureInfo;

	private IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	private CheckResultsData? _results;

	private AnalysisCheckType _analysisType;

	private ReportSetupData _reportSetupData;

	private ICodeObjFactory _codeObjFactory;

	private IConnectionModel _connectionModel;

	private readonly IImagesForRowsProvider _imagesForRowsProvider;

	private ITableManagerProvider _tableManagerProvider;

	private ISymbolExplanationCollector _symbolExplanationCollector;

	/// <summary>
	/// Tables written by this instance, in output order; read by AddExplanations and handed to the
	/// collector at the end of BuildAsync.
	/// </summary>
	private readonly IList<SimpleTable> printedTables;

	/// <summary>
	/// Initializes a new instance of the <see cref="T:PrideZa.Connections.Report.Sections.CheckPreloadedBolts" /> class.
	/// </summary>
	public CheckPreloadedBolts(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, CheckResultsData? results, AnalysisCheckType analysisType, ReportSetupData reportSetupData, ICodeObjFactory codeObjFactory, IConnectionModel connectionModel, IImagesForRowsProvider imagesForRowsProvider, ITableManagerProvider tableManagerProvider, ISymbolExplanationCollector symbolExplanationCollector)
	{
		_cultureInfo = cultureInfo;
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
		_results = results;
		_analysisType = analysisType;
		_reportSetupData = reportSetupData;
		_codeObjFactory = codeObjFactory;
		_connectionModel = connectionModel;
		_imagesForRowsProvider = imagesForRowsProvider;
		_tableManagerProvider = tableManagerProvider;
		_symbolExplanationCollector = symbolExplanationCollector;
		printedTables = new List<SimpleTable>();
	}

	/// <inheritdoc />
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// A null _results, a null PreBolts map or an empty map ends in the empty-string return
		// below; ToList copies the values for reuse across tables and formulas.
		List<BoltCheckResData> list = _results?.PreBolts?.Values.ToList();
		if (list == null || list.Count == 0 || _analysisType == AnalysisCheckType.Resistance)
		{
			return Task.FromResult(string.Empty);
		}

		// Unlike the plate-check section, the manager is requested without the results, so its
		// columns do not depend on the data.
		var reportTableManager = _tableManagerProvider.GetPreloadedBolts();
		if (reportTableManager == null)
		{
			return Task.FromResult(string.Empty);

		}

		StringBuilder stringBuilder = new StringBuilder();
		// Representative rows for the design-data table are chosen by ChecksHelper.
		IList<BoltCheckResData> designDataResults = GetDesignDataResults(list);
		AddMainTable(stringBuilder, reportTableManager, list);
		AddDesignDataTable(stringBuilder, designDataResults, reportTableManager);
		// The explanation table is written only when ExplanationTableType equals the enum's
		// default (zero) value.
		if (_reportSetupData.ExplanationTableType == default(ReportSetupData.eExplanationTable))
		{
			AddExplanations(stringBuilder);
		}

		// Formulas are appended after all tables; the collector then receives every table printed
		// by this section.
		AddFormulas(stringBuilder, list);
		_symbolExplanationCollector.Add(printedTables);
		return Task.FromResult(stringBuilder.ToString());
	}

	private static IList<BoltCheckResData> GetDesignDataResults(IList<BoltCheckResData> currentResults)
	{
		return ChecksHelper.GetDesignDataResults(currentResults);
	}

	private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<BoltCheckResData> currentResults)
	{
		string @string = _connectionChecksResourceProvider.GetString("PreBolts");
		string sectionId = "PreloadedBoltsMainTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, @string, sectionId));
		// Each row may get an image from GetImagesForRows, which can return null.
		SimpleTable simpleTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
		{
			UseAlternatingRowBackground = false,
			ImagesForRows = GetImagesForRows(currentResults)
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, _cultureInfo));
		printedTables.Add(simpleTable);
	}

	private IImagesForRows? GetImagesForRows(IList<BoltCheckResData> currentResults)
	{
		string localizedCaption = _connectionChecksResourceProvider.GetString("ShapeCaption");
		// OfType drops null entries and views the bolts as BaseCheckResData; the array, the
		// connection model and the localized "ShapeCaption" text go to ChecksHelper, which builds
		// the images.
		return ChecksHelper.GetImagesForRows(_imagesForRowsProvider, currentResults.OfType<BaseCheckResData>().ToArray<BaseCheckResData>(), _connectionModel, localizedCaption);
	}

	private void AddDesignDataTable(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager)
	{
		// Bolts never add extra explanations, so an empty dictionary is always passed, unlike
		// plates under stress analysis.
		AddDesignDataTableBase(stringBuilder, designDataResults, reportTableManager, new Dictionary<object, string>());
	}

	private void AddDesignDataTableBase(StringBuilder stringBuilder, IList<BoltCheckResData> designDataResults, ReportTableManager reportTableManager, Dictionary<object, string> additionalExplanations)
	{
		// When the manager reports no design-table data, no header or table is written and
		// printedTables stays unchanged.
		if (!reportTableManager.IsAnyDesignTableData())
		{
			return;
		}

		string @string = _connectionChecksResourceProvider.GetString("DesignData");
		string sectionId = "PreloadedBoltsDesignDataTable";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, @string, sectionId));
		SimpleTable simpleTable = new SimpleTable(designDataResults, reportTableManager.GetDesignDataTableColumnDefinitions(), additionalExplanations)
		{
			UseAlternatingRowBackground = false
		};
		stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, _cultureInfo));
		printedTables.Add(simpleTable);
	}

	private void AddExplanations(StringBuilder stringBuilder)
	{
		string @string = _connectionChecksResourceProvider.GetString("Explanation");
		string sectionId = "PreloadedBoltsExplanation";
		// Built from the tables printed so far: the main table and, if it was written, the
		// design-data table.
		stringBuilder.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(printedTables, @string, sectionId, _cultureInfo));
	}

	private void AddFormulas(StringBuilder stringBuilder, IList<BoltCheckResData> currentResults)
	{
		// NoFormulas yields nothing, AllResults skips null entries, and an enum value outside the
		// three cases throws SwitchExpressionException.
		IEnumerable<BoltCheckResData> collection = _reportSetupData.Formulas switch
		{
			eFormulas.NoFormulas => Array.Empty<BoltCheckResData>(),
			eFormulas.ExtremeResultOnly => GetExtremeResultOnly(currentResults),
			eFormulas.AllResults => currentResults.Where((BoltCheckResData x) => x != null),
			_ => throw new SwitchExpressionException(_reportSetupData.Formulas),
		};
		foreach (BoltCheckResData item in collection)
		{
			AppendFormulasForResult(stringBuilder, item);
		}
	}

	private static IEnumerable<BoltCheckResData> GetExtremeResultOnly(IList<BoltCheckResData> currentResults)
	{
		// The choice of the single extreme result is delegated to
		// ChecksHelper.GetExtremeResultAsMaxUnityCheck, whereas the plate section sorts by status
		// and strain itself.
		return ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults);
	}

	private void AppendFormulasForResult(StringBuilder stringBuilder, BoltCheckResData result)
	{
		// The localized "DetailResultFor" template receives the bolt's Name as its first argument
		// to form the chapter title.
		string text = string.Format(_connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
		string sectionId = "PreloadedBoltsFormulas";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, text, sectionId));
		// The generator is requested for each result with ConnOutputType.CheckBolts, and its
		// formulas are appended under that result's header.
		FormulasGenerator formulasGenerator = _codeObjFactory.GetFormulasGenerator(ConnOutputType.CheckBolts);
		stringBuilder.Append(formulasGenerator.GetFormulas(result));
	}
}
