/*
 * Builds the HTML fragment that reports on one connection. It turns the connection's persisted
 * data into a data model and obtains analysis results: stored buckling results, stored plastic
 * results, or a freshly run plastic analysis. It chooses item sections from the report setup and
 * passes everything to the connection report service, along with a gallery storage and palette
 * settings. When code setup is enabled, it then appends the code-settings project section. One
 * brief-section collector and the injected symbol collector are shared by both builds, and
 * cancellation is checked between the stages.
 */
namespace PrideZa.Connections.Report
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq.Expressions;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using CI.K2Solver;
    using ConModeler.Data;
    using SyneLin.Common;
    using SyneLin.MPRL;
    using PrideZa.Common;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.Report.Builders;
    using PrideZa.Connections.Report.Factories;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.Connections.Report.Sections;
    using PrideZa.ConnectionBasicTypes.SharedSettings;
    using PrideZa.ConnectionChecks;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
    using PrideZa.ConnectionChecks.Service;
    using PrideZa.Diagnostics;
    using PrideZa.Models.Connection;
    using PrideZa.ReportTools.ReportBuilder.HTML;
    using PrideZa.SharedSettings;
    using PrideZa.SharedSettings.Attributes;
    using PrideZa.SharedSettings.Models;
    using PrideZa.SharedSettings.Providers;
    using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory;

    using ConstantsRoot = SyneLin.Constants;

    public class CheckbotAppReportService : ICheckbotAppReportService
    {
        /// <summary>
        /// Static logger shared by every instance; the operation pushed at the start of
        /// GenerateReportContentAsync scopes each log entry written during one call.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.svc.checkbotappreportsvc", LoggerCreationOptions.HotConfiguration);
        private readonly IConnectionReportService connectionReportService;

        private readonly IConnectionDataModelService connectionDataModelService;

        private readonly IMprlManager mprlManager;

        private readonly IConFemSolverService conFemSolverService;

        private readonly ICodeReferenceFactory codeReferenceFactory;

        private readonly IConnectionServiceCBFEM connectionServiceCBFEM;

        private readonly IResultsDataFactory resultsDataFactory;

        private readonly ISymbolExplanationCollector symbolExplanationCollector;

        private readonly IItemSectionsProvider itemSectionsProvider;

        private readonly IProjectSectionBuilder projectSectionBuilder;

        private readonly ICartesianChartFactory cartesianChartFactory;

        private readonly IScene2DRenderer scene2DRenderer;

        /// <summary>
        /// Source for palette settings, which are reloaded on every report call; the UseProviders
        /// attribute on the constructor parameter names the providers used to resolve it.
        /// </summary>
        private readonly ISettings<GeneralSettings> generalSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckbotAppReportService"/> class.
        /// </summary>
        public CheckbotAppReportService(
            IConnectionReportService connectionReportService,
            IConnectionDataModelService connectionDataModelService,
            IMprlManager mprlManager,
            IConFemSolverService conFemSolverService,
            ICodeReferenceFactory codeReferenceFactory,
            IConnectionServiceCBFEM connectionServiceCBFEM,
            IResultsDataFactory resultsDataFactory,
            ISymbolExplanationCollector symbolExplanationCollector,
            IItemSectionsProvider itemSectionsProvider,
            IProjectSectionBuilder projectSectionBuilder,
            ICartesianChartFactory cartesianChartFactory,
            IScene2DRenderer scene2DRenderer,
        [UseProviders(typeof(WindowsUserProvider), typeof(GeneralSettingsFactoryProvider))]
            ISettings<GeneralSettings> generalSettings)
        {
            this.connectionReportService = connectionReportService;

            this.connectionDataModelService = connectionDataModelService;
            this.mprlManager = mprlManager;
            this.conFemSolverService = conFemSolverService;
            this.codeReferenceFactory = codeReferenceFactory;
            this.connectionServiceCBFEM = connectionServiceCBFEM;
            this.resultsDataFactory = resultsDataFactory;
            this.symbolExplanationCollector = symbolExplanationCollector;
            this.itemSectionsProvider = itemSectionsProvider;
            this.projectSectionBuilder = projectSectionBuilder;
            this.cartesianChartFactory = cartesianChartFactory;
            this.scene2DRenderer = scene2DRenderer;
            this.generalSettings = generalSettings;
        }

        /// <summary>
        /// Generates generic content which can be in header, body or footer of the report
        /// </summary>
        /// <param name="connectionInProject">The connection to report</param>
        /// <param name="conDataContract">Data about project</param>
        /// <param name="projectStorage">Storage for the project data</param>
        /// <param name="reportStorage">the storage where data for the report are created</param>
        /// <param name="cultureInfo">The report culture</param>
        /// <param name="analysisType">Type of connection analysis</param>
        /// <param name="reportSetupData">Setup for the report</param>
        /// <param name="modelImageRenderer"> The modell image renderer </param>
        /// <param name="reportType">Type of the report</param>
        /// <param name="cancellationToken">Token notifying about cancellation</param>
        /// <returns> Part of the report for the one connection </returns>
        public async Task<string> GenerateReportContentAsync(
            IConnectionInProject connectionInProject,
            ConDataContract conDataContract,
            Public.IBlobStorage projectStorage,
            Public.IBlobStorage reportStorage,
            CultureInfo cultureInfo,
            ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType,
            ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData,
            IModelImageRenderer modelImageRenderer,
            SyneLin.Common.TypeReport reportType,
            CancellationToken cancellationToken)
        {
            using IDisposable operationContext = ideaLogger.PushOperation($"GenerateReportContent({connectionInProject.Id})");
            // Checked before any model is created, so a call that is already cancelled does no
            // work at all.
            cancellationToken.ThrowIfCancellationRequested();
            ideaLogger.LogDebug("Generating report for connection id {Id}", connectionInProject.Id);

            // The persisted data supplies the connection id and workspace data for the model, and
            // the steel settings provider used later by both the item build and the code-section
            // build.
            ConModeler.ConnectionPlugIn.IConnItemPersitence persistantData = connectionInProject.GetPersitentData();

            IConnectionDataModel connectionDataModel = connectionDataModelService.CreateConnectionDataModel(persistantData.ConnectionID, persistantData.DataWs, projectStorage);

            // The results may be null when GetResults returns null. In that case there is nothing
            // to report for this connection and an empty report is returned.
            PrideZa.ConnectionChecks.ResultsCBFEM? results = await GetResults(connectionInProject, cancellationToken);
            if (results == null)
            {
                ideaLogger.LogDebug("No results available for connection id {Id}", connectionInProject.Id);
                return string.Empty;
            }

            cancellationToken.ThrowIfCancellationRequested();

            // A new collector is created for each call, and the same instance is passed to both
            // BuildReportHtmlAsync and BuildSectionsHtmlAsync, so both builds write into one
            // collector.
            BriefSectionDataCollector briefSectionDataCollector = new BriefSectionDataCollector();

            // Sections are chosen with the setup's own ReportType, while the reportType parameter
            // is passed separately to the item builder below.
            IEnumerable<ItemSection> itemSections = itemSectionsProvider.GetSections(
                reportSetupData,
                reportSetupData.ReportType,
                connectionDataModel.DataContract.HeaderData.AnalysisCheck);

            // The project storage's string form is used as a disk path; if ToString returns null,
            // the empty fallback makes Path.Combine return only the gallery folder name, a
            // relative path.
            string fullPath = Path.Combine(projectStorage.ToString() ?? string.Empty, ConstantsRoot.Gallery);
            // Disk-backed storage for the gallery folder, created with a content filter on the
            // .templ.manifest extension.
            BlobStorageOnDisc galleryStorage = new BlobStorageOnDisc(fullPath, new CI.Common.BlobStorage.ContentFilter([".templ.manifest"]));

            // Palette settings are loaded from the general settings on each call, so a change to
            // the settings shows up in the next report.
            var paletteSettings = await SyneLin.WsBase.SharedSettings.PaletteSettingsDataManager.LoadAsync(generalSettings);

            string itemReport = await connectionReportService.BuildReportHtmlAsync(
                connectionDataModel,
                itemSections,
                reportStorage,
                galleryStorage,
                cultureInfo,
                mprlManager,
                conFemSolverService,
                analysisType,
                results.ResultsData,
                reportSetupData,
                codeReferenceFactory,
                modelImageRenderer,
                scene2DRenderer,
                persistantData.SteelSettingsProvider,
                results.ConItemFEM,
                results.ConItemChecks,
                resultsDataFactory,
                symbolExplanationCollector,
                briefSectionDataCollector,
                reportType,
                cartesianChartFactory,
                paletteSettings,
                cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // Stays empty: this output places no project sections before the item content, and the
            // string is only used as the builder's initial text.
            string projectSectionsBegin = string.Empty;

            // The only section that can be requested here is CodeSettings; when CodeSetup is
            // false, the list stays empty and the builder is still called with no sections.
            List<ProjectSection> code = [];

            if (reportSetupData.CodeSetup)
            {
                code.Add(ProjectSection.CodeSettings);
            }

            // Runs after the item build, so the shared collectors have already been through
            // BuildReportHtmlAsync when the code section receives them.
            string codeReport = await projectSectionBuilder.BuildSectionsHtmlAsync(
                code,
                cultureInfo,
                reportStorage,
                persistantData.SteelSettingsProvider,
                conDataContract,
                symbolExplanationCollector,
                briefSectionDataCollector,
                cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // Result layout: the empty prefix, then the item HTML on its own line, then the
            // code-section HTML; with CodeSetup off, the last line holds whatever the builder
            // returned for an empty list.
            string report = new StringBuilder(projectSectionsBegin)
                .AppendLine(itemReport.ToString())
                .AppendLine(codeReport).ToString();

            ideaLogger.LogDebug("Generated report of {Count} characters for connection id {Id}", report.Length, connectionInProject.Id);

            return report;
        }

        /// <summary>
        /// Picks the result source in priority order: stored buckling results first, then stored
        /// plastic results, otherwise a new plastic analysis is run. The nullable return type lets
        /// the caller stop with an empty report.
        /// </summary>
        private async Task<ResultsCBFEM?> GetResults(IConnectionInProject connectionInProject, CancellationToken cancellationToken)
        {
            if (connectionInProject.HasBucklingResults())
            {
                return await connectionServiceCBFEM.GetBucklingResultsAsync(connectionInProject, cancellationToken);
            }
            else if (connectionInProject.HasPlasticResults())
            {
                // Stored plastic results are read synchronously, using a default CheckSetupData.
                return connectionServiceCBFEM.GetPlasticAnalysisResults(connectionInProject, new ConModeler.ConnectionPlugIn.CheckSetupData(), cancellationToken);
            }
            else
            {
                // This branch runs the analysis with default CheckSetupData and returns its
                // results.
                return (await connectionServiceCBFEM.PlasticAnalysisAsync(connectionInProject, new ConModeler.ConnectionPlugIn.CheckSetupData(), cancellationToken));
            }
        }
    }
}
