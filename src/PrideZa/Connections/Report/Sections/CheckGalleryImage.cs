/*
 * Renders the picture gallery of a connection check report into HTML, one table entry per stored
 * picture setting. Settings are fetched for the connection's Id. For each one, drawing and check
 * setups are built, and settings whose load case has no analysis results are skipped. The shared
 * FEM object is then switched to that load case before results data, a repository and a viewport
 * strategy are derived from it. A 2D scene setting yields one image; any other setting yields a
 * model image plus, for presentations in range, a legend image. Images are saved through the image
 * storage service, and the values it returns are what reach the HTML.
 */
namespace PrideZa.Connections.Report.Sections
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using ConModeler;
    using ConModeler.ConnectionPlugIn;
    using ConModeler.ConnectionPlugIn.Service.Results;
    using GALVENO.Results;
    using GALVENO.Results.Presenter;
    using SyneLin.Connections.Model;
    using SyneLin.WsBase.SharedSettings;
    using PrideZa.Connections.PresentationLogic.Dto;
    using PrideZa.Connections.PresentationLogic.Factories;
    using PrideZa.Connections.PresentationLogic.Services;
    using PrideZa.Connections.PresentationLogic.Strategies;
    using PrideZa.Connections.Report.DTOs;
    using PrideZa.Connections.Report.Services;
    using PrideZa.ConnectionBasicTypes.SharedSettings;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
    using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
    using PrideZa.Models.Connection;
    using PrideZa.Public;
    using PrideZa.Services.Connections.GalleryProvider.Models;
    using PrideZa.Services.Connections.GalleryProvider.Services;

    /// <summary>
    /// Report section for gallery images. Every dependency is injected and held in a readonly
    /// field, while the FEM object's selected load case changes during BuildAsync.
    /// </summary>
    internal class CheckGalleryImage : IReportSection
    {
        /// <summary>
        /// Exclusive upper bound on the integer value of a selected presentation for which a legend
        /// image is produced.
        /// </summary>
        private const int LastResultPresentation = 100;

        private readonly CultureInfo cultureInfo;
        private readonly IBlobStorage galleryStorage;
        private readonly IGalleryProviderService galleryProviderService;
        private readonly IImageStorageService imageStorageService;
        private readonly IConnectionDrawingSetupFactory connectionDrawingSetupFactory;
        private readonly ICheckSetupDataFactory checkSetupDataFactory;
        private readonly ICustomViewportSettingsFactory customViewportSettingsFactory;
        private readonly IViewportSettingsStrategyFactory viewportSettingsStrategyFactory;
        private readonly ISteelSettingsProvider steelSettingsProvider;
        private readonly IConnectionModel connectionModel;
        private readonly IConnectionDataModel connectionDataModel;
        private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
        /// <summary>
        /// Shared across all gallery settings. BuildAsync calls SetCalcCaseData on it for each
        /// setting before reading its models, results and calc cases.
        /// </summary>
        private readonly IConItemFEM fem;
        private readonly IConItemChecks checks;
        private readonly IResultsDataFactory resultsDataFactory;
        private readonly IModelImageRenderer modelImageRenderer;
        private readonly IScene2DRenderer scene2DRenderer;
        private readonly IConItemWeldPresentationFactory conItemWeldPresentationFactory;
        /// <summary>
        /// Passed only to the 2D scene check render.
        /// </summary>
        private readonly PaletteSettingData paletteSettingData;

        public CheckGalleryImage(
            CultureInfo cultureInfo,
            IBlobStorage galleryStorage,
            IGalleryProviderService galleryProviderService,
            IImageStorageService imageStorageService,
            IConnectionDrawingSetupFactory connectionDrawingSetupFactory,
            ICheckSetupDataFactory checkSetupDataFactory,
            ICustomViewportSettingsFactory customViewportSettingsFactory,
            IViewportSettingsStrategyFactory viewportSettingsStrategyFactory,
            ISteelSettingsProvider steelSettingsProvider,
            IConnectionModel connectionModel,
            IConnectionDataModel connectionDataModel,
            ConnectionHeaderData.AnalysisCheckType analysisType,
            IConItemFEM conItemFem,
            IConItemChecks conItemChecks,
            IResultsDataFactory resultsDataFactory,
            IModelImageRenderer modelImageRenderer,
            IScene2DRenderer scene2DRenderer,
            IConItemWeldPresentationFactory conItemWeldPresentationFactory,
            PaletteSettingData paletteSettingData
        )
        {
            this.cultureInfo = cultureInfo;
            this.galleryStorage = galleryStorage;
            this.galleryProviderService = galleryProviderService;
            this.imageStorageService = imageStorageService;
            this.connectionDrawingSetupFactory = connectionDrawingSetupFactory;
            this.checkSetupDataFactory = checkSetupDataFactory;
            this.customViewportSettingsFactory = customViewportSettingsFactory;
            this.viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
            this.steelSettingsProvider = steelSettingsProvider;
            this.connectionModel = connectionModel;
            this.connectionDataModel = connectionDataModel;
            this.analysisType = analysisType;
            this.fem = conItemFem;
            this.checks = conItemChecks;
            this.resultsDataFactory = resultsDataFactory;
            this.modelImageRenderer = modelImageRenderer;
            this.scene2DRenderer = scene2DRenderer;
            this.conItemWeldPresentationFactory = conItemWeldPresentationFactory;
            this.paletteSettingData = paletteSettingData;
        }

        public async Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // Fetches the picture settings of the Mail template for the protocol connection app.
            // An empty collection leaves the builder empty, and the method returns an empty
            // string.
            IReadOnlyCollection<PictureGalleryItemDomain> settings =
                await this.galleryProviderService.GetPictureSettingsItemsAsync(GalleryTemplateType.Mail, GalleryTemplateApp.ProtocolConnectionApp, this.connectionDataModel.Id, this.galleryStorage);

            StringBuilder sb = new StringBuilder();

            foreach (PictureGalleryItemDomain setting in settings)
            {
                ConnectionDrawingSetup drawSetup = this.connectionDrawingSetupFactory.Create(setting);
                CheckSetupData checkSetupData = this.checkSetupDataFactory.Create(setting);
                // The load case shown is taken from the drawing setup. Settings whose load case
                // has no ready analysis results are skipped entirely and add no HTML.
                int loadCase = drawSetup.ActualIdLoadCase;
                if (!this.fem.AnalysisResultsReady(loadCase))
                {
                    continue;
                }

                // Check results depend on the setting's check setup. They are fetched once, then
                // reused for the results data, the repository and both render paths.
                CheckResultsData checkResultsData = this.checks.GetCheckResultsData(checkSetupData);

                // Selects this setting's load case on the shared FEM object before its analysis
                // model, results data and calc cases are read below, so each iteration reads them
                // after its own case has been set.
                this.fem.SetCalcCaseData(loadCase);

                IResultsData resultsData = CreatePresentationResults(
                    drawSetup,
                    checkSetupData,
                    this.fem,
                    this.analysisType,
                    this.steelSettingsProvider,
                    this.connectionModel,
                    checkResultsData);

                // A fresh copy of the global results settings, with the mesh and deformation flags
                // taken from this setting's drawing setup. The copy, not the original, is what
                // both renderers get.
                var resultsSettingsGlobal = CreateResultsSettingsGlobal(resultsData.ResultsSettings.ResultsSettingsGlobal, drawSetup);

                // The repository is consumed only by the 3D model render below; the 2D branch does
                // not use it.
                IConnectionDataRepository connectionDataRepository = SimpleConnectionDataRepositoryFactory
                    .CreateConnectionDataRepository(
                        this.connectionModel,
                        this.analysisType,
                        this.steelSettingsProvider,
                        checkResultsData,
                        this.fem.AnalysisModel,
                        resultsData,
                        this.fem.CalcCases,
                        this.connectionDataModel.DataContract,
                        this.fem.ResultManagerFEM);

                // Viewport settings are keyed by the setting's Id as a string. The strategy's
                // format is used for every saved image, and its name is used for the model image.
                CustomViewportSettings customSettings = this.customViewportSettingsFactory.Create(setting, setting.Id.ToString());
                IViewportSettingsStrategy customViewportSettingsStrategy = this.viewportSettingsStrategyFactory.Create(customSettings);

                string img3DPath = string.Empty;
                string img2DPath = string.Empty;
                // A 2D scene setting renders a single check image, named after the setting Id with
                // a _Legend suffix. It is stored in the first image slot, and the second path
                // stays empty.
                if (setting.PresenterId == GalleryConnectionPresenterIds.Scene2D)
                {
                    var reportImageSettings2D = new Image2DSettings(this.cultureInfo, $"{setting.Id}_Legend");

                    IConItemWeldPresentation weldPresentation = this.conItemWeldPresentationFactory.Create(this.fem);

                    // The 2D renderer takes the results data rather than separate global settings,
                    // so the copied settings are assigned into it first.
                    resultsData.ResultsSettings.ResultsSettingsGlobal = resultsSettingsGlobal;
                    using (Stream stream = await this.scene2DRenderer.RenderCheckImageAsync(checkSetupData, drawSetup, checkResultsData, this.connectionModel, this.steelSettingsProvider, this.connectionDataModel.DataContract.HeaderData.DesignCode, this.fem, resultsData, weldPresentation, this.paletteSettingData, this.cultureInfo))
                    {
                        img3DPath = this.imageStorageService.SaveImage(customViewportSettingsStrategy.ViewportSettings.Format, stream, reportImageSettings2D.Name);
                        img2DPath = string.Empty;
                    }
                }
                else
                {
                    // Every non-2D presenter renders the model with the custom viewport strategy,
                    // the copied global settings and the cancellation token; this is the only call
                    // that receives the token.
                    using (Stream stream = await this.modelImageRenderer.RenderImageResultsAsync(customViewportSettingsStrategy, drawSetup, checkSetupData, this.steelSettingsProvider, connectionDataRepository, this.fem.AnalysisModel, resultsData, resultsSettingsGlobal, cancellationToken))
                    {
                        img3DPath = this.imageStorageService.SaveImage(customViewportSettingsStrategy.ViewportSettings.Format, stream, customViewportSettingsStrategy.ViewportSettings.Name);
                        // A legend follows only when the presentation is above None and its
                        // integer value is below LastResultPresentation. For example, None or a
                        // value of 100 leaves img2DPath empty, so the HTML gets just the model
                        // image.
                        if (drawSetup.SelectedPresentation > eSelectedPresentation.None && (int)drawSetup.SelectedPresentation < LastResultPresentation)
                        {
                            var reportImageSettings2D = new Image2DSettings(this.cultureInfo, $"{setting.Id}_Legend");
                            // A second results-data instance is built from the same inputs for the
                            // legend render.
                            IResultsData data = CreatePresentationResults(
                                drawSetup,
                                checkSetupData,
                                this.fem,
                                this.analysisType,
                                this.steelSettingsProvider,
                                this.connectionModel,
                                checkResultsData);
                            // Temperature presentations need the temperatures extracted from the
                            // check results to draw their legend; every other presentation uses
                            // the generic legend render.
                            if (drawSetup.SelectedPresentation == eSelectedPresentation.Temperature)
                            {
                                IList<double> temperatures = CheckResultsDataOperation.Temperatures(checkResultsData);
                                using (Stream legendStream = this.scene2DRenderer.RenderTemperatureLegendSceneReport(data, reportImageSettings2D.CultureInfo, reportImageSettings2D.Width, reportImageSettings2D.Height, reportImageSettings2D.DpiX, reportImageSettings2D.DpiY, temperatures))
                                {
                                    img2DPath = this.imageStorageService.SaveImage(customViewportSettingsStrategy.ViewportSettings.Format, legendStream, reportImageSettings2D.Name);
                                }
                            }
                            else
                            {
                                using (Stream legendStream = this.scene2DRenderer.RenderLegendSceneReport(data, reportImageSettings2D.CultureInfo, reportImageSettings2D.Width, reportImageSettings2D.Height, reportImageSettings2D.DpiX, reportImageSettings2D.DpiY))
                                {
                                    img2DPath = this.imageStorageService.SaveImage(customViewportSettingsStrategy.ViewportSettings.Format, legendStream, reportImageSettings2D.Name);
                                }
                            }
                        }
                    }
                }

                // One HTML block per rendered setting, titled with the setting's name. An empty
                // second path is passed when there is no legend image, and always for a 2D scene
                // setting.
                sb.Append(ImageHtmlHelper.BuildHtmlOutputInTable(setting.Name, img3DPath, img2DPath));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies each listed global results option from the source into a new GALVENO settings
        /// object. Only the deformed-mesh, draw-mesh and deformation-increase flags are overridden,
        /// with values from the drawing setup.
        /// </summary>
        private static GALVENO.Results.ResultsSettingsGlobal CreateResultsSettingsGlobal(IResultsSettingsGlobal source, ConnectionDrawingSetup drawSetup)
        {
            return new GALVENO.Results.ResultsSettingsGlobal()
            {
                TypeLoadEvaluation = source.TypeLoadEvaluation,
                ExMinimum = source.ExMinimum,
                ExMaximum = source.ExMaximum,
                Extreme = source.Extreme,
                ResultsOutputType = source.ResultsOutputType,
                Location = source.Location,
                Scene2DSectionPosition = source.Scene2DSectionPosition,
                SectionExtreme = source.SectionExtreme,
                Type2DScene3DScene = source.Type2DScene3DScene,
                DesignMemberStationing = source.DesignMemberStationing,
                TypeCalcFatigue = source.TypeCalcFatigue,
                PlasticityMode = source.PlasticityMode,
                CalcCombiForStage = source.CalcCombiForStage,
                MeshDeformed = drawSetup.AnalysisModelDeformed,
                DrawMesh = drawSetup.DrawMesh,
                DeformationIncrease = drawSetup.DeformationIncrease
            };
        }

        /// <summary>
        /// Packs the FEM models, results, solver manager, both setups, steel settings, connection
        /// model and check results into a command for the results data factory. IsFire is true only
        /// for the FireResistance analysis type.
        /// </summary>
        private IResultsData CreatePresentationResults(ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConItemFEM conItemFem,
            ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, IConnectionModel connectionModel, CheckResultsData resultsData)
        {
            var resultsDataCommand = new ResultsCommandArg()
            {
                AnalysisModel = conItemFem.AnalysisModel,
                AnalysisModelForStability = conItemFem.AnalysisModelStability,
                DrawSetup = drawSetup,
                CheckSetup = checkSetup,
                SteelSettingsProvider = steelSettingsProvider,
                ResultsData = conItemFem.ResultsData,
                StructMembers2D = conItemFem.StructMembers2D,
                ConnectionModel = connectionModel,
                SolverManager = conItemFem.ResultManagerFEM,
                ConnectionCheckResults = resultsData,
                IsFire = analysisType == ConnectionHeaderData.AnalysisCheckType.FireResistance
            };
            return this.resultsDataFactory.Create(resultsDataCommand);
        }
    }
}
