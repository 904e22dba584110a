/*
 * Builds the buckling part of a connection report. It picks the critical buckling mode from the
 * check results and selects that mode's load case on the FEM item. It then renders a 3D image of
 * the buckled shape and, when 2D settings are given, a legend image, stores both and wraps them in
 * an HTML table with a caption. The setup objects are built in sequence: check and draw setup feed
 * the presentation results, whose global settings are copied and adjusted, and a data repository
 * assembled from all of them goes to the 3D renderer with the rest. An unsupported analysis type,
 * missing results or an unready buckling analysis yields an empty string instead of HTML.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service;
using ConModeler.ConnectionPlugIn.Service.Results;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Services;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Models.Connection;
using PrideZa.ReportTools;
using SyneLin.Connections.Model;
using CI.Common;

namespace PrideZa.Connections.Report.Sections
{
    /// <summary>
    /// Provides functionality for generating a buckling check section image for connection reports.
    /// </summary>
    internal class CheckBucklingImage : IReportSection
    {
        private readonly string titleResource;
        private readonly IConnectionModel connectionModel;
        private readonly IConnectionDataModel connectionDataModel;
        private readonly IModelImageRenderer modelImageRenderer;
        private readonly CheckResultsData results;
        private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
        private readonly ISteelSettingsProvider steelSettingsProvider;
        private readonly IConItemFEM conItemFem;
        private readonly IResultsDataFactory resultsDataFactory;
        private readonly IScene2DRenderer scene2DRenderer;
        private readonly IImageStorageService imageStorageService;
        /// <summary>
        /// Supplies the 3D renderer options through the strategy factory, plus the file format used
        /// for both saved images and the name of the 3D image.
        /// </summary>
        private readonly StandardViewportSettings viewportSettings;
        private readonly IViewportSettingsStrategyFactory viewportSettingsStrategyFactory;
        /// <summary>
        /// When null, no legend image is rendered and the HTML holds only the 3D image cell.
        /// </summary>
        private readonly Image2DSettings? image2DSettings = null;

        /// <summary>
        /// Only stores the arguments; none of them is checked for null here.
        /// </summary>
        public CheckBucklingImage(string titleResource, IConnectionModel connectionModel, IConnectionDataModel connectionDataModel, IModelImageRenderer modelImageRenderer, CheckResultsData results, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, IConItemFEM conItemFem, IResultsDataFactory resultsDataFactory, IScene2DRenderer scene2DRenderer, IImageStorageService imageStorageService, StandardViewportSettings viewportSettings, IViewportSettingsStrategyFactory viewportSettingsStrategyFactory, Image2DSettings? image2DSettings)
        {
            this.titleResource = titleResource;
            this.connectionModel = connectionModel;
            this.connectionDataModel = connectionDataModel;
            this.modelImageRenderer = modelImageRenderer;
            this.results = results;
            this.analysisType = analysisType;
            this.steelSettingsProvider = steelSettingsProvider;
            this.conItemFem = conItemFem;
            this.resultsDataFactory = resultsDataFactory;
            this.scene2DRenderer = scene2DRenderer;
            this.imageStorageService = imageStorageService;
            this.viewportSettings = viewportSettings;
            this.viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
            this.image2DSettings = image2DSettings;
        }

        /// <summary>
        /// Builds the HTML section for buckling check images.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task<string> BuildAsync(CancellationToken cancellationToken)
        {
            // Unsupported analysis types are rejected before the results are read at all.
            if (!CheckBuckling.IsAnalysisTypeSupported(analysisType))
            {
                return string.Empty;
            }

            // The null-conditional chain gives a null list when the results, the buckling map or
            // its values are missing, so one check covers every missing level.
            var zeroBucklings = results?.Bucklings?.Values?.ToList();
            if (results == null || zeroBucklings == null || !zeroBucklings.Any())
            {
                return string.Empty;
            }

            // Select worst buckling mode
            var positive = zeroBucklings.Where(x => x.BuckligLoadCoefficient > 0);
            // If any coefficient is positive, the smallest positive one is critical; otherwise the
            // largest one is taken. For example, coefficients 3.2, -1.5 and 7.0 give 3.2, while -4
            // and -1 give -1.
            BucklingCheckData? criticalBuckling = !positive.Any()
                ? zeroBucklings.OrderByDescending(x => x.BuckligLoadCoefficient).FirstOrDefault()
                : positive.OrderBy(x => x.BuckligLoadCoefficient).FirstOrDefault();

            if (criticalBuckling == null)
            {
                return string.Empty;
            }

            var loadCaseIndex = criticalBuckling.LoadCaseId;
            var modeIndex = criticalBuckling.ShapeInx;

            // Readiness is checked for the chosen load case only; without finished results for it
            // no image is produced.
            if (!conItemFem.BucklingAnalysisResultsReady(loadCaseIndex))
            {
                return string.Empty;
            }

            // The load case is selected on the FEM item before any setup, presentation result or
            // repository is built from conItemFem, so all of them are created with this case
            // active.
            conItemFem.SetCalcCaseData(loadCaseIndex);

            // The check setup carries the mode index of the critical buckling, so the rendered
            // shape is that mode within the load case.
            var checkSetup = CreateCheckSetupData(loadCaseIndex, modeIndex);
            var drawSetup = CreateDrawSetup(loadCaseIndex);

            // Create the presentation results
            var presentationResults = CreatePresentationResults(
                drawSetup,
                checkSetup,
                conItemFem,
                analysisType,
                steelSettingsProvider,
                connectionModel,
                results);

            // Create result settings
            var resultsSettingsGlobal = CreateResultsSettingsGlobal(presentationResults.ResultsSettings.ResultsSettingsGlobal, drawSetup);

            // Bundles the model, results, presentation results and FEM data into the repository
            // that the 3D renderer reads alongside the separate arguments.
            var dataRepository = SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(
                connectionModel,
                analysisType,
                steelSettingsProvider,
                results,
                conItemFem.AnalysisModel,
                presentationResults,
                conItemFem.CalcCases,
                connectionDataModel.DataContract,
                conItemFem.ResultManagerFEM);

            var scene3DRendererOptions = viewportSettingsStrategyFactory.Create(viewportSettings);

            using Stream streamResults = await this.modelImageRenderer.RenderImageResultsAsync(
                scene3DRendererOptions,
                drawSetup,
                checkSetup,
                steelSettingsProvider,
                dataRepository,
                conItemFem.AnalysisModel,
                presentationResults,
                resultsSettingsGlobal,
                cancellationToken);

            // The returned path is what the HTML image tag points to.
            var imgPath = imageStorageService.SaveImage(viewportSettings.Format, streamResults, viewportSettings.Name);

            // An empty path marks that no legend was saved; BuildHtmlOutput then leaves out the
            // legend cell.
            var imgPath2D = string.Empty;
            if (image2DSettings is not null)
            {
                using Stream legendResult = scene2DRenderer.RenderLegendSceneReport(
                    presentationResults,
                    image2DSettings.CultureInfo,
                    image2DSettings.Width,
                    image2DSettings.Height,
                    image2DSettings.DpiX,
                    image2DSettings.DpiY);

                // The legend uses the 3D viewport's file format but its own name from the 2D
                // settings.
                imgPath2D = this.imageStorageService.SaveImage(viewportSettings.Format, legendResult, image2DSettings.Name);
            }

            return BuildHtmlOutput(criticalBuckling, imgPath, imgPath2D, this.titleResource);
        }

        /// <summary>
        /// Creates check setup data for the buckling mode.
        /// </summary>
        private static CheckSetupData CreateCheckSetupData(int loadCaseIndex, int modeIndex)
        {
            // ActualItemBucklingTable receives the buckling mode index, and the buckling table is
            // selected so the mode is looked up there.
            return new CheckSetupData()
            {
                ActualIdLoadCase = loadCaseIndex,
                ActualItemBucklingTable = modeIndex,
                SelectedTable = CheckSetupData.TypeTable.Buckling
            };
        }

        /// <summary>
        /// Creates drawing setup for the load case.
        /// </summary>
        private static ConnectionDrawingSetup CreateDrawSetup(int loadCaseIndex)
        {
            // High transparency, no mesh and no result nodes leave the buckled shape as the
            // visible content. BucklingAnalysisResultsReady is set to true here because BuildAsync
            // has already checked readiness before calling this.
            return new ConnectionDrawingSetup
            {
                Transparency = eConnectionTransparency.High,
                BucklingAnalysisResultsReady = true,
                ActualIdLoadCase = loadCaseIndex,
                DrawMesh = false,
                ResultNodesElements = eResultNodesElements.Off,
                SelectedPresentation = eSelectedPresentation.ebucklingShape,
            };
        }

        /// <summary>
        /// Creates presentation results.
        /// </summary>
        private IResultsData CreatePresentationResults(ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, IConItemFEM conItemFem, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider, IConnectionModel connectionModel, CheckResultsData resultsData)
        {
            // Both the regular and the stability analysis models are passed; IsFire is true only
            // for the fire check analysis type.
            var arg = new ResultsCommandArg()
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
                IsFire = analysisType == ConnectionHeaderData.AnalysisCheckType.FireCheck
            };

            return this.resultsDataFactory.Create(arg);
        }

        /// <summary>
        /// Copies the global settings produced with the presentation results, but always switches
        /// off the deformed mesh and mesh drawing, and takes the deformation scale from the draw
        /// setup instead of the source.
        /// </summary>
        private static ResultsSettingsGlobal CreateResultsSettingsGlobal(IResultsSettingsGlobal source, ConnectionDrawingSetup drawSetup)
        {
            return new ResultsSettingsGlobal()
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
                MeshDeformed = false,
                DrawMesh = false,
                DeformationIncrease = drawSetup.DeformationIncrease
            };
        }

        /// <summary>
        /// Builds HTML output for the buckling check image.
        /// </summary>
        private static string BuildHtmlOutput(BucklingCheckData bucklingData, string imgPath, string imgPath2D, string titleResource)
        {
            // A missing load case name becomes empty, so the title still reads "title, ". For
            // example, title "Buckling" and load case "LC1" give "Buckling, LC1". Only the load
            // case name is HTML-encoded; the title resource is inserted as given.
            var loadCaseName = bucklingData.LoadCase ?? string.Empty;
            var imgTitle = $"{titleResource}, {ProtocolHelpers.HtmlEncode(loadCaseName)}";

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<div class=\"image\">");
            sb.AppendLine("<div class='nobreak'>");
            sb.AppendLine("<table align='center' class=\"nogrid\">");
            sb.AppendLine("<tr>");
            // The 3D image cell is always written, with the title as its image text.
            sb.AppendFormat("<td>{0}</td>\r\n", ProtocolHelpers.WriteImg(imgPath, imgTitle, string.Empty, string.Empty, string.Empty));

            // The legend goes into a second cell of the same row only when a legend image was
            // saved.
            if (!CollectionHelper.IsNullOrEmpty(imgPath2D))
            {
                sb.AppendFormat("<td>{0}</td>\r\n", ProtocolHelpers.WriteImg(imgPath2D, string.Empty, "Legend", string.Empty, string.Empty));
            }

            sb.AppendLine("</tr>");
            sb.Append("</table>");
            // The title is repeated as a caption below the table, inside both divs, so it stays
            // with the image under the nobreak class.
            sb.AppendFormat("<br /><span>{0}</span> <br/>", imgTitle);
            sb.AppendLine("</div>");
            sb.AppendLine("</div>");

            return sb.ToString();
        }
    }
}
