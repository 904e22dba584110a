/*
 * Builds one connection's report HTML from a connection data model and a chosen sequence of
 * ItemSection values. The caller supplies every collaborator: two blob storages, culture, solver,
 * FEM and check services, results and code reference factories, image and chart renderers, steel
 * settings, and palette settings.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Connections.Report.Sections;
using PrideZa.Public;
using SyneLin.MPRL;
using SyneLin.WsBase.SharedSettings;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Factories;
using PrideZa.Models.Connection;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory;
using CI.K2Solver;
using SyneLin.Common;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.Connections.Report;

public interface IConnectionReportService
{
	/// <summary>
	/// The symbol explanation and brief section collectors are passed in rather than created here.
	/// IProjectSectionBuilder.BuildSectionsHtmlAsync takes the same two types, so one pair can
	/// carry symbol tables and brief data from several connection reports into a project-level
	/// report. storage and galleryStorage are separate IBlobStorage arguments.
	/// </summary>
	Task<string> BuildReportHtmlAsync(
		IConnectionDataModel data,
		IEnumerable<ItemSection> sections,
		IBlobStorage storage,
		IBlobStorage galleryStorage,
		CultureInfo cultureInfo,
		IMprlManager mprlManager,
		IConFemSolverService conFemSolverService,
		ConnectionHeaderData.AnalysisCheckType analysisType,
		CheckResultsData resultsData,
		ReportSetupData reportSetupData,
		ICodeReferenceFactory codeReferenceFactory,
		IModelImageRenderer modelImageRenderer,
		IScene2DRenderer scene2DRenderer,
		ISteelSettingsProvider steelSettingsProvider,
		IConItemFEM conItemFem,
		IConItemChecks conItemChecks,
		IResultsDataFactory resultsDataFactory,
		ISymbolExplanationCollector symbolExplanationCollector,
		IBriefSectionDataCollector briefSectionDataCollector,
		TypeReport reportType,
		ICartesianChartFactory cartesianChartFactory,
		PaletteSettingData paletteSettingData,
		CancellationToken cancellationToken);
}
