/*
 * Builds one combined HTML report for a set of selected connections and writes it twice into
 * report storage: once plain, and once with page header and closing page. GenerateReportAsync
 * resolves the locale, and GenerateReportInternalAsync then builds each connection's HTML as a
 * chapter with anchors and page breaks. Project sections are split around the Items entry and
 * placed before and after the item content. A single steel settings provider and a single pair of
 * symbol and brief collectors serve every connection and both project-section builds.
 * GetHtmlSetting copies report assets before each settings object is made, and BuildReport wraps
 * the shared content in KaTeX intro and end markup.
 */
namespace PrideZa.Connections.Report
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using ConModeler.Data;
    using PrideZa.Common;
    using PrideZa.Common.Models;
    using PrideZa.Common.Services.Progress;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.Report.Builders;
    using PrideZa.Connections.Report.Factories;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.Connections.Report.Sections;
    using PrideZa.Connections.Report.Tools;
    using PrideZa.ConnectionBasicTypes.SharedSettings;
    using PrideZa.ConnectionChecks;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
    using PrideZa.ConnectionChecks.Service;
    using PrideZa.Diagnostics;
    using PrideZa.Models.Connection;
    using PrideZa.ReportTools;
    using PrideZa.ReportTools.Providers;
    using PrideZa.ReportTools.ReportBuilder;
    using PrideZa.ReportTools.ReportBuilder.HTML;
    using PrideZa.ReportTools.Services;
    using PrideZa.SharedSettings;
    using PrideZa.SharedSettings.Models;
    using PrideZa.SharedSettings.Providers;
    using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Factory;

    using ConstantsRoot = SyneLin.Constants;

    public class ConnectionAppReportService : IConnectionAppReportService
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.report.svc.conappreportsvc", LoggerCreationOptions.HotConfiguration);

        /// <summary>
        /// Title placed into every HtmlReportBuilderSetting created by GetHtmlSetting; AppName
        /// below is used the same way.
        /// </summary>
        private const string ReportTitle = "Idea Connection";

        private const string AppName = "IDEA TorneRa Connection";

        /// <summary>
        /// Copies resource and logo files into the report folder and supplies the script and style
        /// paths for every HTML setting.
        /// </summary>
        private IReportAssetsService reportAssetsService;

        private readonly IConnectionReportService connectionReportService;

        private readonly IConnectionDataModelService connectionDataModelService;

        private readonly SyneLin.MPRL.IMprlManager mprlManager;

        private readonly CI.K2Solver.IConFemSolverService conFemSolverService;

        private readonly ICodeReferenceFactory codeReferenceFactory;

        private readonly IConnectionServiceCBFEM connectionServiceCBFEM;

        private readonly IResultsDataFactory resultsDataFactory;

        private readonly IWatermarkProvider watermarkProvider;

        private readonly ISharedSettingsProvider sharedSettingsProvider;

        private readonly ISettings<GeneralSettings> generalSettings;

        private readonly IProjectSectionsProvider projectSectionsProvider;

        private readonly IItemSectionsProvider itemSectionsProvider;

        private readonly IProjectSectionBuilder projectSectionBuilder;

        /// <summary>
        /// Tells BuildReport whether to add the page header and closing page around the content;
        /// Plain leaves both out.
        /// </summary>
        enum ReportLayout
        {
            Plain,
            WithHeaderFooter,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionAppReportService"/> class.
        /// </summary>
        public ConnectionAppReportService(
            IConnectionReportService connectionReportService,
            IConnectionDataModelService connectionDataModelService,
            SyneLin.MPRL.IMprlManager mprlManager,
            CI.K2Solver.IConFemSolverService conFemSolverService,
            ICodeReferenceFactory codeReferenceFactory,
            IConnectionServiceCBFEM connectionServiceCBFEM,
            IResultsDataFactory resultsDataFactory,
            IReportAssetsService reportAssetsService,
            IWatermarkProvider watermarkProvider,
            ISharedSettingsProvider sharedSettingsProvider,
            ISettings<GeneralSettings> generalSettings,
            IProjectSectionsProvider projectSectionsProvider,
            IItemSectionsProvider itemSectionsProvider,
            IProjectSectionBuilder projectSectionBuilder)

        {
            this.reportAssetsService = reportAssetsService;
            this.connectionReportService = connectionReportService;
            this.connectionDataModelService = connectionDataModelService;
            this.mprlManager = mprlManager;
            this.conFemSolverService = conFemSolverService;
            this.codeReferenceFactory = codeReferenceFactory;
            this.connectionServiceCBFEM = connectionServiceCBFEM;
            this.resultsDataFactory = resultsDataFactory;
            this.watermarkProvider = watermarkProvider;
            this.sharedSettingsProvider = sharedSettingsProvider;
            this.generalSettings = generalSettings;
            this.projectSectionsProvider = projectSectionsProvider;
            this.itemSectionsProvider = itemSectionsProvider;
            this.projectSectionBuilder = projectSectionBuilder;
        }

        /// <summary>
        /// Create a report from asynchronously in a thread that is not the main thread of the UI
        /// </summary>
        /// <param name="conDataContract">conDataContract</param>
        /// <param name="projectStorage">Storage for the project data</param>
        /// <param name="reportStorage">the storage where data for the report are created</param>
        /// <param name="sortedConnections"> sortedConnections</param>
        /// <param name="modelImageRenderer">imageRenderer</param>
        /// <param name="reportSetupData">reportSetupData</param>
        /// <param name="reportType">Type of the report</param>
        /// <param name="cartesianChartFactory">Cartesian chart builder factory.</param>
        /// <param name="progress">The progress of total generation</param>
        /// <param name="cancellationToken">CancellationToken</param>
        public async Task GenerateReportAsync(
            ConDataContract conDataContract,
            Public.IBlobStorage projectStorage,
            Public.IBlobStorage reportStorage,
            IEnumerable<Guid> sortedConnections,
            ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData,
            SyneLin.Common.TypeReport reportType,
            IModelImageRenderer modelImageRenderer,
            IScene2DRenderer scene2DRenderer,
            ICartesianChartFactory cartesianChartFactory,
            IProgressReporter progress,
            CancellationToken cancellationToken)
        {
            using IDisposable operationContext = ideaLogger.PushOperation($"GenerateReport({reportType})");
            // Checked before the locale lookup, so a cancelled request reads no settings and
            // builds no content.
            cancellationToken.ThrowIfCancellationRequested();

            string localeName = await GetLocaleName(reportSetupData, cancellationToken);

            ideaLogger.LogDebug("Building report in {ReportLocale}", localeName);

            // An unrecognised locale name, whether it comes from the setup or from settings, makes
            // the CultureInfo constructor throw before any content is built.
            CultureInfo cultureInfo = new CultureInfo(localeName);
            // The combined content is built only once, and the same string is wrapped in both
            // layouts below.
            string connectionReport = await GenerateReportInternalAsync(conDataContract, sortedConnections, reportSetupData, reportType, projectStorage, reportStorage, cultureInfo, modelImageRenderer, scene2DRenderer, cartesianChartFactory, progress, cancellationToken);

            // Each GetHtmlSetting call copies the resource files and logo again and returns a
            // separate settings object, one for each builder.
            HtmlReportBuilderSetting htmlSetting = await GetHtmlSetting(reportStorage, cultureInfo, conDataContract, cancellationToken);

            HtmlReportBuilderSetting htmlSettingWithHeader = await GetHtmlSetting(reportStorage, cultureInfo, conDataContract, cancellationToken);

            // Same content in both files; only the layout differs, adding the page header and
            // closing page in the second.
            byte[] plainReport = BuildReport(htmlSetting, ReportLayout.Plain, connectionReport);
            byte[] fancyReport = BuildReport(htmlSettingWithHeader, ReportLayout.WithHeaderFooter, connectionReport);

            // Both files are written under fixed names in report storage, the plain one first.
            reportStorage.Write(new MemoryStream(plainReport), "CombinedReport.html");
            reportStorage.Write(new MemoryStream(fancyReport), "CombinedReportHeader.html");
        }

        private byte[] BuildReport(
            HtmlReportBuilderSetting setting,
            ReportLayout layout,
            string content)
        {
            // A new builder and director are made for each layout, so the two outputs share no
            // builder state; the watermark provider is passed to both.
            HtmlReportBuilder htmlReportBuilder = new HtmlReportBuilder(setting, watermarkProvider);
            ReportDirector reportBuilderDirector = new ReportDirector(htmlReportBuilder);

            // The KaTeX intro has to come before the header and content, and BuildEndWithKatex
            // last, giving the order intro, optional header, report section, optional closing
            // page, end.
            reportBuilderDirector.BuildIntroWithKatex();

            if (layout == ReportLayout.WithHeaderFooter)
            {
                htmlReportBuilder.AddPageHeader();
            }

            // Disposing the returned scope closes the section named "report"; the prebuilt HTML is
            // added inside it as it is.
            using (htmlReportBuilder.AddSection("report"))
            {
                htmlReportBuilder.AddHtmlString(content);
            }

            if (layout == ReportLayout.WithHeaderFooter)
            {
                htmlReportBuilder.AddEndPageWithHeader();
            }

            reportBuilderDirector.BuildEndWithKatex();

            // The finished HTML is returned as UTF-8 bytes, ready to be written through a
            // MemoryStream.
            return Encoding.UTF8.GetBytes(htmlReportBuilder.BuildReport());
        }

        /// <summary>
        /// Gets the name of the locale to be used for report generation.
        /// If ReportLanguage is not provided, the method checks the application settings for a default language.
        /// If still not set, "en-US" is used as the fallback.
        /// </summary>
        /// <param name="reportSetupData">The report setup data which may contain a specific ReportLanguage.</param>
        /// <param name="cancellationToken">A cancellation token to observe while waiting for the settings operation to complete.</param>
        /// <returns>The name of the locale to use for report generation.</returns>
        private async Task<string> GetLocaleName(
            ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData,
            CancellationToken cancellationToken)
        {
            // An explicit language is used unchanged. For example, "de-DE" skips the settings
            // lookup, while an empty or whitespace-only value such as "  " falls through to the
            // settings language, then to "en-US".
            string localeName = reportSetupData.ReportLanguage;

            if (string.IsNullOrWhiteSpace(reportSetupData.ReportLanguage))
            {
                string? settingsLanguage = await generalSettings.FetchAsync(root => root.Customization.Localization.Language, cancellationToken);
                if (string.IsNullOrWhiteSpace(settingsLanguage))
                {
                    localeName = "en-US";
                    ideaLogger.LogDebug("Report language not configured. Using default language: {LocaleName}", localeName);
                }
                else
                {
                    localeName = settingsLanguage;
                    ideaLogger.LogDebug("Report language set from localization settings: {LocaleName}", localeName);
                }
            }

            return localeName;
        }

        private async Task<HtmlReportBuilderSetting> GetHtmlSetting(Public.IBlobStorage reportStorage, CultureInfo cultureInfo, ConDataContract conDataContract, CancellationToken cancellationToken)
        {
            // Assets are copied into the folder named by reportStorage.ToString(), with
            // cancellation checked after each copy and before the settings object is built.
            await reportAssetsService.CopyResourceFilesAsync(reportStorage.ToString(), cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            await reportAssetsService.CopyLogoAsync(reportStorage.ToString(), cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            // The project's name, number and author fill the report header fields of the settings.
            ProjectData projectData = conDataContract.ProjectData;
            return new HtmlReportBuilderSetting
            {
                Culture = cultureInfo,
                ReportTitle = ReportTitle,
                AppName = AppName,
                ScriptPaths = reportAssetsService.ScriptPaths,
                StylePaths = reportAssetsService.StylePaths,
                ProjectName = projectData.Name,
                ProjectNumber = projectData.Number,
                Author = projectData.Author,
            };
        }

        private async Task<string> GenerateReportInternalAsync(
            ConDataContract conDataContract,
            IEnumerable<Guid> selectedItems,
            ConModeler.ConnectionPlugIn.ReportSetupData reportSetupData,
            SyneLin.Common.TypeReport reportType,
            Public.IBlobStorage projectStorage,
            Public.IBlobStorage reportStorage,
            CultureInfo cultureInfo,
            IModelImageRenderer modelImageRenderer,
            IScene2DRenderer scene2DRenderer,
            ICartesianChartFactory cartesianChartFactory,
            IProgressReporter progress,
            CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A 1-based position counter that also advances for skipped connections. For example,
            // if the second of three selected connections has no results, the third still gets
            // anchor RP_ProjectItem_3 and progress item 3.
            int i = 1;

            // Creates the IConnectionInProject instance for each connection from its data model
            // and analysis check type.
            ConnInProjectFactory connFactory = new ConnInProjectFactory(mprlManager, sharedSettingsProvider, generalSettings);

            // One steel settings provider is initialised from the project's design code and used
            // for every connection and for the project sections.
            ISteelSettingsProvider steelSettingsProvider = await CreateSteelSettingsProviderAsync(conDataContract.DesignCode, sharedSettingsProvider);
            cancellationToken.ThrowIfCancellationRequested();

            SymbolExplanationCollector symbolExplanationCollector = new SymbolExplanationCollector();
            BriefSectionDataCollector briefSectionDataCollector = new BriefSectionDataCollector();

            // The result follows the order of the contract's Connections dictionary, not the order
            // of selectedItems. Ids missing from the dictionary are ignored, and a repeated id in
            // the selection does not repeat a connection.
            IEnumerable<ConnData> selectedConnections = conDataContract.Connections.Values.Where(c => selectedItems.Contains(c.Header.ConnectionID));

            StringBuilder itemsReport = new StringBuilder();
            // The RP_ProjectItems anchor comes before every connection chapter.
            ConnReportHelper.AppendParagraphAnchor(itemsReport, "RP_ProjectItems");
            itemsReport.AppendLine(ProtocolHelpers.NewLine);

            ideaLogger.LogDebug("Generating report for {Count} connections", selectedConnections.Count());
            // selectedConnections is a lazy query, so each Count() call runs the filter again over
            // the dictionary.
            progress.Report(progress.Current with { TotalItems = selectedConnections.Count() });

            // Unlike the single-connection service, this gallery path includes the project blob
            // storage provider id segment before the gallery folder.
            string fullPath = Path.Combine(projectStorage.ToString() ?? string.Empty, ConstantsRoot.ProjectBlobStorageProviderId, ConstantsRoot.Gallery);
            BlobStorageOnDisc galleryStorage = new BlobStorageOnDisc(fullPath, new CI.Common.BlobStorage.ContentFilter([".templ.manifest"]));

            foreach (ConModeler.ConnectionPlugIn.ConnectionHeaderData connectionHeader in selectedConnections.Select(c => c.Header))
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Progress shows the 1-based position and the connection's name before that
                // connection's work starts.
                progress.Report(progress.Current with { CurrentItem = i, Message = connectionHeader.Name });

                // The id is reused as a logging scope property, for the data model lookup and in
                // the log messages; the scopes pushed below are disposed at the end of each
                // iteration, including on the skip path.
                Guid connID = connectionHeader.ConnectionID;
                using IDisposable connectionOperationContext = ideaLogger.PushOperation($"Con({i})");
                using IDisposable connectionPositionContext = ideaLogger.PushProperty("PositionInReport", i);
                using IDisposable connectionIdContext = ideaLogger.PushProperty("ConnectionId", connID);
                ideaLogger.LogDebug("Generating report for connection with Id {ConnectionId}", connID);

                // The data model is built from the whole contract by id, not from per-connection
                // persisted data.
                IConnectionDataModel connectionDataModel = connectionDataModelService.CreateConnectionDataModel(connID, conDataContract, projectStorage);

                using IConnectionInProject connectionInProject = connFactory.Create(connectionDataModel, connectionHeader.AnalysisCheck);
                // The connection created above is disposed at the end of the iteration, including
                // when the loop continues without results.
                var results = await GetResults(connectionInProject, cancellationToken);
                // A joint without results has nothing to report and is skipped, as in the
                // single-joint service.
                if (results == null)
                {
                    ideaLogger.LogDebug("No results available for connection with Id {ConnectionId}", connID);
                    i++;
                    continue;
                }

                cancellationToken.ThrowIfCancellationRequested();

                // Here the method's reportType parameter picks the sections, together with this
                // connection's own analysis check type.
                var itemSections = itemSectionsProvider.GetSections(
                    reportSetupData,
                    reportType,
                    connectionDataModel.DataContract.HeaderData.AnalysisCheck);

                // A chapter wrapper is opened only when there are sections, and the same test
                // further down closes it, so begin and end stay paired.
                if (itemSections.Any())
                {
                    ConnReportHelper.AppendParagraphAnchor(itemsReport, "RP_ProjectItem_" + i);
                    string paragraphNumber = "ChapterHeader";
                    itemsReport.Append(ProtocolHelpers.WriteBeginChapterContent(paragraphNumber, true));
                }

                // Palette settings are loaded again for each connection.
                var paletteSettings = await SyneLin.WsBase.SharedSettings.PaletteSettingsDataManager.LoadAsync(generalSettings);

                // The shared collectors pass through every connection's build, so the project
                // sections built after the loop receive them after all item builds.
                string report = await connectionReportService.BuildReportHtmlAsync(
                    connectionDataModel,
                    itemSections,
                    reportStorage,
                    galleryStorage,
                    cultureInfo,
                    mprlManager,
                    conFemSolverService,
                    connectionHeader.AnalysisCheck,
                    results.ResultsData,
                    reportSetupData,
                    codeReferenceFactory,
                    modelImageRenderer,
                    scene2DRenderer,
                    steelSettingsProvider,
                    results.ConItemFEM,
                    results.ConItemChecks,
                    resultsDataFactory,
                    symbolExplanationCollector,
                    briefSectionDataCollector,
                    reportType,
                    cartesianChartFactory,
                    paletteSettings,
                    cancellationToken);

                itemsReport.AppendLine(report);

                if (itemSections.Any())
                {
                    itemsReport.Append(ProtocolHelpers.WriteEndChapterContent());

                    // break page on the end on each connection except the last one
                    if (selectedConnections.Count() > 0 && selectedConnections.Last().Header.ConnectionID != connectionHeader.ConnectionID)
                    {
                        itemsReport.AppendLine(ProtocolHelpers.WritePageBreak());
                    }
                }

                ideaLogger.LogDebug("Completed generating report for connection with Id {ConnectionId}", connID);
                i++;
            }

            // Checked once more after the loop, before any project sections are built.
            cancellationToken.ThrowIfCancellationRequested();

            // The ordered section list is split at its Items entry: sections before it go ahead of
            // the item content, and the rest follow.
            IEnumerable<ProjectSection> projectSections = projectSectionsProvider.GetSections(reportSetupData, reportType);

            // TakeWhile keeps the sections before Items. For example, [Title, Items, CodeSettings]
            // gives [Title] here and [Items, CodeSettings] to SkipWhile below; without an Items
            // entry, every section lands here and the end part is built from an empty list.
            string projectSectionsBegin = await projectSectionBuilder.BuildSectionsHtmlAsync(
                projectSections.TakeWhile(s => s != ProjectSection.Items),
                cultureInfo,
                reportStorage,
                steelSettingsProvider,
                conDataContract,
                symbolExplanationCollector,
                briefSectionDataCollector,
                cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            string projectSectionsEnd = await projectSectionBuilder.BuildSectionsHtmlAsync(
                projectSections.SkipWhile(s => s != ProjectSection.Items),
                cultureInfo,
                reportStorage,
                steelSettingsProvider,
                conDataContract,
                symbolExplanationCollector,
                briefSectionDataCollector,
                cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // Final order: sections before Items, the anchored item chapters, then Items and the
            // sections after it.
            return new StringBuilder(projectSectionsBegin)
                .AppendLine(itemsReport.ToString())
                .AppendLine(projectSectionsEnd).ToString();
        }

        /// <summary>
        /// Same priority as the single-connection service: stored buckling results, then stored
        /// plastic results, else a new plastic analysis with a default CheckSetupData.
        /// </summary>
        private async Task<ResultsCBFEM?> GetResults(IConnectionInProject connectionInProject, CancellationToken cancellationToken)
        {
            if (connectionInProject.HasBucklingResults())
            {
                return await connectionServiceCBFEM.GetBucklingResultsAsync(connectionInProject, cancellationToken);
            }
            else if (connectionInProject.HasPlasticResults())
            {
                return connectionServiceCBFEM.GetPlasticAnalysisResults(connectionInProject, new ConModeler.ConnectionPlugIn.CheckSetupData(), cancellationToken);
            }
            else
            {
                return (await connectionServiceCBFEM.PlasticAnalysisAsync(connectionInProject, new ConModeler.ConnectionPlugIn.CheckSetupData(), cancellationToken));
            }
        }

        /// <summary>
        /// The provider must finish InitializeAsync for the given code type before it is returned
        /// and shared across the whole report.
        /// </summary>
        private static async Task<ISteelSettingsProvider> CreateSteelSettingsProviderAsync(SyneLin.WsLibCssService.CodeType codeType, ISharedSettingsProvider sharedSettingsProvider)
        {
            SteelSettingsProvider provider = new SteelSettingsProvider(sharedSettingsProvider);
            await provider.InitializeAsync(codeType);
            return provider;
        }
    }
}
