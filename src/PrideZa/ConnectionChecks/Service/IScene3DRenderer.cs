using AnalysisModel;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.SharedSettings.Models;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// Draws connection scenes (design model, results, clipping box) into a 3D viewport.
	/// </summary>
	public interface IScene3DRenderer
	{
		void InitializeViewport(IViewport viewport, Colors colors, Scene3d scene3d);

		void InitializeResultPresenter(IAnalysisModel analysisModel, IResultsData resultsData);

		void DrawDesignModel(IConnectionDataRepository connectionDataRepository, SceneType sceneType, ConnectionDrawingSetup drawSetup);

		void DrawSimpleSceneWithResults(IConnectionDataRepository connectionDataRepository, ConnectionDrawingSetup drawSetup, CheckSetupData checkSetup, ISteelSettingsProvider steelSettingsProvider, IResultsSettingsGlobal resultsSettingsGlobal);

		void DrawClippingBox(IConnectionDataRepository connectionDataRepository, ConnectionDrawingSetup drawSetup);

		void ClearScene();
	}
}
