/*
 * Builds one report section as an HTML table holding a rendered image of check results for a
 * single load case, plus an optional 2D legend image. BuildAsync picks a summary result, switches
 * the shared FEM item to that result's load case, builds a drawing setup and a check setup, gets
 * presentation results from the factory, and passes them with a data repository to the model
 * renderer. Each rendered stream goes to the image storage service, and the tag names it returns
 * are placed into the HTML. The section is empty when there are no check results or the FEM
 * results for the chosen load case are not ready.
 */
using ConModeler.ConnectionPlugIn;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using ConModeler.ConnectionPlugIn.Service.Results;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Factories;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Factories;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.PresentationLogic.Strategies;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Services;
using PrideZa.Models.Connection;
using PrideZa.ReportTools;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections
{
	/// <summary>
	/// Every collaborator and setting is fixed at construction, but each BuildAsync call re-selects
	/// the load case on the shared conItemFem.
	/// </summary>
	internal class CheckImage : IReportSection
	{
		/// <summary>
		/// Stores the arguments without validation; leaving image2DSettings null makes BuildAsync
		/// skip the legend image entirely.
		/// </summary>
		public CheckImage(string titleResource,
			IConnectionModel connectionModel,
			IConnectionDataModel connectionDataModel,
			IModelImageRenderer modelImageRenderer,
			CheckResultsData checkResultsData,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			ISteelSettingsProvider steelSettingsProvider,
			eResultNodesElements resultNodesElements,
			eSelectedPresentation selectedPresentation,
			IConItemFEM conItemFem,
			IResultsDataFactory resultsDataFactory,
			IScene2DRenderer scene2DRenderer,
			IImageStorageService imageStorageService,
			StandardViewportSettings viewportSettings,
			IViewportSettingsStrategyFactory viewportSettingsStrategyFactory,
			Image2DSettings image2DSettings = null
			)
		{
			this.titleResource = titleResource;
			this.connectionModel = connectionModel;
			this.connectionDataModel = connectionDataModel;
			this.modelImageRenderer = modelImageRenderer;
			this.checkResultsData = checkResultsData;
			this.analysisType = analysisType;
			this.steelSettingsProvider = steelSettingsProvider;
			this.resultNodesElements = resultNodesElements;
			this.selectedPresentation = selectedPresentation;
			this.conItemFem = conItemFem;
			this.resultsDataFactory = resultsDataFactory;
			this.scene2DRenderer = scene2DRenderer;
			this.imageStorageService = imageStorageService;
			this.viewportSettings = viewportSettings;
			this.viewportSettingsStrategyFactory = viewportSettingsStrategyFactory;
			this.image2DSettings = image2DSettings;
		}

		public async Task<string> BuildAsync(CancellationToken cancellationToken)
		{
			string htmlOutput;

			// Without check results nothing is rendered and the FEM item is left untouched.
			if (checkResultsData == null)
			{
				htmlOutput = string.Empty;
				return htmlOutput;
			}

			// When Summary is empty, results is null and load case 1 is used; a single summary
			// entry with LoadCaseId 3 gives idLoad 3.
			BaseCheckResData results = GetBaseCheckResData(checkResultsData);
			int idLoad = results?.LoadCaseId ?? 1;

			// This check runs before SetCalcCaseData, so an unavailable case returns an empty
			// section without changing the FEM item's current case.
			if (!conItemFem.AnalysisResultsReady(idLoad))
			{
				htmlOutput = string.Empty;
				return htmlOutput;
			}

			// Switches the FEM item to this load case before any results are built, because the
			// results factory, the repository and the renderer below all read from the same item.
			conItemFem.SetCalcCaseData(idLoad);

			// The image is always drawn as a wireframe without mesh, and the check setup always
			// points at extreme item 1.
			ConnectionDrawingSetup drawSetup = CreateDrawSetup(resultNodesElements, selectedPresentation, idLoad);
			CheckSetupData checkSetupData = CreateCheckSetupData(idLoad);

			IResultsData presentationResults = CreatePresentationResults(
				drawSetup, checkSetupData, conItemFem, analysisType, steelSettingsProvider,
				connectionModel, checkResultsData);

			// The renderer gets a copy of the factory's global settings, not the original object,
			// with mesh drawing and deformed mesh forced off.
			ResultsSettingsGlobal resultsSettings =
				CreateResultsSettingsGlobal(presentationResults.ResultsSettings.ResultsSettingsGlobal, drawSetup);

			IConnectionDataRepository connectionDataRepository =
				SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(
					connectionModel,
					analysisType,
					steelSettingsProvider,
					checkResultsData,
					conItemFem.AnalysisModel,
					presentationResults,
					conItemFem.CalcCases,
					connectionDataModel.DataContract,
					conItemFem.ResultManagerFEM);

			// A fresh viewport strategy is created from the same viewport settings on every call.
			IViewportSettingsStrategy viewportStrategy = viewportSettingsStrategyFactory.Create(viewportSettings);

			// The whole HTML is assembled inside this block, so the image stream stays open until
			// the result is returned and is then disposed.
			using (Stream stream = await modelImageRenderer.RenderImageResultsAsync(
				viewportStrategy,
				drawSetup,
				checkSetupData,
				steelSettingsProvider,
				connectionDataRepository,
				conItemFem.AnalysisModel,
				presentationResults,
				resultsSettings,
				cancellationToken))
			{
				// The returned tag name, not the file, is what the HTML table refers to.
				string graphicTagName = imageStorageService.SaveImage(viewportSettings.Format, stream, viewportSettings.Name);

				// Stays empty when no 2D settings were given, and the table is then built with an
				// empty legend tag.
				string legendTagName = string.Empty;
				if (image2DSettings != null)
				{
					// The CFTMatch presentation gets a temperature legend built from temperatures
					// read out of the check results; every other presentation gets the generic
					// legend. Both are saved in the viewport's format under the 2D settings' name.
					if (drawSetup?.SelectedPresentation ==  eSelectedPresentation.CFTMatch)
					{
						var temperatures = CheckResultsDataOperation.Temperatures(checkResultsData);

						using (Stream legendStream = scene2DRenderer.RenderTemperatureLegendSceneReport(
								   presentationResults,
								   image2DSettings.CultureInfo,
								   image2DSettings.Width,
								   image2DSettings.Height,
								   image2DSettings.DpiX,
								   image2DSettings.DpiY,
								   temperatures))
						{
							legendTagName = imageStorageService.SaveImage(viewportSettings.Format, legendStream, image2DSettings.Name);
						}
					}
					else
					{
						using (Stream legendStream = scene2DRenderer.RenderLegendSceneReport(
								   presentationResults,
								   image2DSettings.CultureInfo,
								   image2DSettings.Width,
								   image2DSettings.Height,
								   image2DSettings.DpiX,
								   image2DSettings.DpiY))
						{
							legendTagName = imageStorageService.SaveImage(viewportSettings.Format, legendStream, image2DSettings.Name);
						}
					}
				}

				string localizedTitle = titleResource;
				// The load case name is appended only when a presentation is selected and the
				// summary carries a name. For example, title "Stress" with load case "LE1" gives
				// "Stress, LE1". Only the load case part is HTML-encoded; titleResource is used as
				// given.
				if (selectedPresentation != eSelectedPresentation.Undefined && !string.IsNullOrEmpty(results?.LoadCase))
				{
					localizedTitle = $"{titleResource}, {ProtocolHelpers.HtmlEncode(results.LoadCase)}";
				}

				htmlOutput = ImageHtmlHelper.BuildHtmlOutputInTable(localizedTitle, graphicTagName, legendTagName);
				return htmlOutput;
			}
		}

		/// <summary>
		/// Leaves DeformationIncrease at the ConnectionDrawingSetup default, and
		/// CreateResultsSettingsGlobal later copies that value.
		/// </summary>
		private static ConnectionDrawingSetup CreateDrawSetup(eResultNodesElements resultNodesElements, eSelectedPresentation selectedPresentation, int idLoad)
		{
			return new ConnectionDrawingSetup
			{
				Transparency = eConnectionTransparency.WireFrame,
				ActualIdLoadCase = idLoad,
				ResultNodesElements = resultNodesElements,
				DrawMesh = false,
				SelectedPresentation = selectedPresentation
			};
		}

		private static CheckSetupData CreateCheckSetupData(int idLoad)
		{
			var checkSetup = new CheckSetupData
			{
				ActualIdLoadCase = idLoad,
				CurrentExtremCaseItemData =1
			};
			return checkSetup;
		}

		/// <summary>
		/// Copies the evaluation, extreme, location and scene fields from source one by one,
		/// overrides only the mesh flags and the deformation increase, and leaves source unchanged.
		/// </summary>
		private static ResultsSettingsGlobal CreateResultsSettingsGlobal(
			IResultsSettingsGlobal source, ConnectionDrawingSetup drawSetup)
		{
			return new ResultsSettingsGlobal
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
		/// Bundles the FEM analysis models, solver manager, 2D members, both setups and the check
		/// results into one command for the factory. IsFire is true only for the Fire analysis
		/// type.
		/// </summary>
		private IResultsData CreatePresentationResults(
			ConnectionDrawingSetup drawSetup,
			CheckSetupData checkSetup,
			IConItemFEM conItemFem,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			ISteelSettingsProvider steelSettingsProvider,
			IConnectionModel connectionModel,
			CheckResultsData resultsData)
		{
			var resultCmd = new ResultsCommandArg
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
				IsFire = analysisType == ConnectionHeaderData.AnalysisCheckType.Fire,
			};

			IResultsData outputResults = this.resultsDataFactory.Create(resultCmd);
			return outputResults;
		}

		/// <summary>
		/// Returns the first Summary entry with Verification context, otherwise the first entry of
		/// any context, otherwise null; a null argument also gives null. Which entry is "first"
		/// follows the enumeration order of Summary.Values.
		/// </summary>
		public static BaseCheckResData GetBaseCheckResData(CheckResultsData checkResults)
		{
			if (checkResults != null)
			{
				BaseCheckResData result = checkResults.Summary.Values.FirstOrDefault(
					x => x.CheckContext == SummaryCheckResData.Context.Verification);
				if (result != null)
				{
					return result;
				}

				result = checkResults.Summary.Values.FirstOrDefault();
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Used as the section title exactly as given, without HTML encoding.
		/// </summary>
		private string titleResource;
		private readonly IConnectionModel connectionModel;
		private readonly IConnectionDataModel connectionDataModel;
		private readonly IModelImageRenderer modelImageRenderer;
		private readonly CheckResultsData checkResultsData;
		private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
		private readonly ISteelSettingsProvider steelSettingsProvider;
		private readonly eResultNodesElements resultNodesElements;
		private readonly eSelectedPresentation selectedPresentation;
		private readonly IConItemFEM conItemFem;
		private readonly IResultsDataFactory resultsDataFactory;
		private readonly IScene2DRenderer scene2DRenderer;
		private readonly IImageStorageService imageStorageService;
		private readonly StandardViewportSettings viewportSettings;
		private readonly IViewportSettingsStrategyFactory viewportSettingsStrategyFactory;
		private readonly Image2DSettings image2DSettings;
	}
}
