/*
 * Builds the HTML report for one connection from its data model and a list of requested sections.
 * The design code, code edition and connection id are read from the connection's header data. A
 * connection model, culture-bound resource providers, code-reference objects and a table manager
 * are then created and handed, together with the injected factories, to one section factory. Each
 * requested section becomes a report section in an item section builder, an optional collector
 * receives summary data, and the builder produces the HTML asynchronously. Only the
 * shared-settings provider and general settings are used directly, when the connection model is
 * created; every other injected dependency is forwarded to the section factory.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SyneLin.Common;
using SyneLin.Connections.Model;
using PrideZa.Connections.Report.Builders;
using PrideZa.Connections.Report.Factories;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections;
using PrideZa.Connections.Report.Tables;
using PrideZa.ConnectionChecks.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Diagnostics;
using PrideZa.Models.Connection;
using PrideZa.Public;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using GALVENO.StructModel.CodeEditions;
using SyneLin.MPRL;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using CI.K2Solver;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.Services;
using SyneLin.ConnectionCalculator.FireDesign;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Services.Connections.GalleryProvider.Services;
using PrideZa.SharedSettings.Providers;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;

namespace PrideZa.Connections.Report
{
    /// <summary>
    /// Holds no per-report state; everything specific to one report is created inside
    /// BuildReportHtmlAsync, so a single instance can serve separate calls.
    /// </summary>
    public class ConnectionReportService : IConnectionReportService
    {
        /// <summary>
        /// Passed unchanged to ReportSectionFactory.
        /// </summary>
        private readonly IGalleryProviderService galleryProviderService;
        private readonly IConnectionDrawingSetupFactory connectionDrawingSetupFactory;
        private readonly ICheckSetupDataFactory checkSetupDataFactory;
        private readonly ICustomViewportSettingsFactory cvpFactory;
        private readonly IViewportSettingsStrategyFactory viewportSettingsStrategyFactory;
        private readonly IConItemWeldPresentationFactory conItemWeldPresentationFactory;
        /// <summary>
        /// Used only by CreateConnectionModel, together with generalSettings.
        /// </summary>
        private readonly ISharedSettingsProvider sharedSettingsProvider;
        private readonly ISettings<GeneralSettings> generalSettings;

        public ConnectionReportService(ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> generalSettings, IGalleryProviderService galleryProviderService,
            IConnectionDrawingSetupFactory connectionDrawingSetupFactory, ICheckSetupDataFactory checkSetupDataFactory,
            ICustomViewportSettingsFactory customViewportSettingsFactory, IViewportSettingsStrategyFactory viewportSettingsStrategyFactory, IConItemWeldPresentationFactory conItemWeldPresentationFactory)
        {
            this.galleryProviderService = galleryProviderService;
            this.connectionDrawingSetupFactory = connectionDrawingSetupFactory;
            this.checkSetupDataFactory = checkSetupDataFactory;
            this.cvpFactory = customViewportSettingsFactory;
            this.viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
            this.conItemWeldPresentationFactory = conItemWeldPresentationFactory;
            this.sharedSettingsProvider = sharedSettingsProvider;
            this.generalSettings = generalSettings;
        }

        /// <inheritdoc/>
        public async Task<string> BuildReportHtmlAsync(IConnectionDataModel data, IEnumerable<ItemSection> sections, IBlobStorage storage, IBlobStorage galleryStorage, CultureInfo cultureInfo, IMprlManager mprlManager, IConFemSolverService conFemSolverService, AnalysisCheckType analysisType, CheckResultsData resultsData, ReportSetupData reportSetupData, ICodeReferenceFactory codeReferenceFactory, IModelImageRenderer modelImageRenderer, IScene2DRenderer scene2DRenderer, ISteelSettingsProvider steelSettingsProvider, IConItemFEM conItemFem, IConItemChecks conItemChecks, IResultsDataFactory resultsDataFactory, ISymbolExplanationCollector symbolExplanationCollector, IBriefSectionDataCollector briefSectionDataCollector, TypeReport reportType, ICartesianChartFactory cartesianChartFactory, ConModeler.ConnectionPlugIn.PaletteSettingData paletteSettingData, CancellationToken cancellationToken)
        {
            // The using block closes the logging scope whenever the method leaves it, whether it
            // returns, throws or is cancelled.
            using (ideaLogger.PushOperation("BuildReportHtml()"))
            {
                // Cancellation is checked once here before any work; after this the token is
                // passed only to BuildAsync, so model and section creation run without further
                // checks.
                cancellationToken.ThrowIfCancellationRequested();

                CodeType designCode = data.DataContract.HeaderData.DesignCode;
                Guid connectionId = data.DataContract.HeaderData.ConnectionID;
                CodeEditionData codeEditionData = data.DataContract.HeaderData.CodeEditionData;
                // These four providers are made per call from cultureInfo, so each report is
                // localized by its own culture argument.
                ExplanationsResourceProvider explanationsRP = new ExplanationsResourceProvider(cultureInfo);
                ConnectionChecksResourceProvider connectionChecksRP = new ConnectionChecksResourceProvider(cultureInfo);
                SharedSettingsResourceProvider sharedSettingsRP = new SharedSettingsResourceProvider(cultureInfo);
                CheckResultDetailsResourceProvider resourceProvider = new CheckResultDetailsResourceProvider(cultureInfo);
                // The model is built with the same analysisType that is later given to the table
                // manager, the section factory and the brief collector, so they all work on one
                // kind of analysis.
                IConnectionModel connectionModel = CreateConnectionModel(data, mprlManager, conFemSolverService, analysisType);

                // This one provider, chosen by design code and code edition, goes to both
                // CodeObjFactory and TableManagerProvider, so code references stay consistent
                // across sections and tables.
                ICodeReferenceProvider codeReferenceProvider = codeReferenceFactory.GetCodeReferenceProvider(designCode, data.DataContract.HeaderData.CodeEditionData);
                CodeObjFactory codeObjFactory = new CodeObjFactory(designCode, codeReferenceProvider, explanationsRP, resourceProvider, connectionChecksRP, sharedSettingsRP, codeEditionData);
                // Taken from codeObjFactory and needed by TableManagerProvider, so these steps
                // must stay in this order.
                ResourceManager codeReferenceManager = codeObjFactory.GetCodeReferenceManager();
                TableManagerProvider tableManagerProvider = new TableManagerProvider(designCode, analysisType, steelSettingsProvider, connectionChecksRP, explanationsRP, cultureInfo, codeReferenceProvider, codeEditionData, codeReferenceManager);

                ItemSectionBuilder itemSectionBuilder = ItemSectionBuilder.Create();
                // One factory is shared by all sections of this report.
                ReportSectionFactory reportSectionFactory = new ReportSectionFactory(cultureInfo, connectionChecksRP, connectionModel, analysisType, resultsData, reportSetupData, codeObjFactory, storage, galleryStorage, modelImageRenderer, tableManagerProvider, connectionId, steelSettingsProvider, conItemFem, conItemChecks, resultsDataFactory, scene2DRenderer, symbolExplanationCollector, data, reportType, galleryProviderService, connectionDrawingSetupFactory, checkSetupDataFactory, cvpFactory, viewportSettingsStrategyFactory, cartesianChartFactory, conItemWeldPresentationFactory, paletteSettingData);

                // Sections are added in the order the enumerable yields them; with three entries
                // the factory is called three times and the builder holds three sections in that
                // order. An empty sequence adds none, but BuildAsync still runs, and a repeated
                // entry produces its own section each time.
                foreach (var section in sections)
                {
                    itemSectionBuilder.AddSection(reportSectionFactory.Create(section));
                }

                // The collector is optional; when it is null, nothing is recorded and report
                // building goes on. The call happens before the HTML is built, so summary data is
                // recorded even if the build later fails or is cancelled.
                briefSectionDataCollector?.Add(data.Id, analysisType, connectionModel, resultsData, data.DataContract.HeaderData.CodeEditionData);

                // The only awaited step; the token given here lets the build stop early.
                var html = await itemSectionBuilder.BuildAsync(cancellationToken);
                return html;
            }
        }

        /// <summary>
        /// Wraps the connection data in a ConnectionInProject to get its connection model.
        /// </summary>
        private IConnectionModel CreateConnectionModel(IConnectionDataModel data, IMprlManager mprlManager, IConFemSolverService conFemSolverService, AnalysisCheckType analysisType)
        {
            // The wrapper is created without blob storage, fire design or cost estimation services
            // (null arguments) and takes the node id from the header data.
            using (var connectionInProject = new ConnectionInProject(mprlManager, (IBlobStorage)null, conFemSolverService, (IFireDesignService)null, (ICostEstimationService)null, data.DataContract, data.DataContract.HeaderData.NodeId, data, sharedSettingsProvider, generalSettings, analysisType))
            {
                // The model is read inside the using block; the wrapper is disposed on return and
                // only its connection model leaves the method.
                return connectionInProject.GetModel().ConnectionModel;
            }
        }

        /// <summary>
        /// One static logger serves every instance, configured with info-level messages; it
        /// supplies the operation scope opened in BuildReportHtmlAsync.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.svc.conreportsvc", LoggerCreationOptions.InfoMessages);
    }
}
