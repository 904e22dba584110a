/*
 * Draws one connection data model in a 3D viewport. The base class keeps the services needed to
 * build a connection-in-project object. When a viewport is assigned, it sets up the renderer for
 * it and then calls the subclass hook. The subclass draws from both that hook and SetModel, so the
 * model and the viewport may arrive in either order, and drawing happens once both are present.
 * Each draw builds a fresh connection-in-project, turns it into a data repository for the
 * connection's analysis check type, and asks the renderer to draw it.
 */
using CI.Common.BlobStorage;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using SyneLin.MPRL;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.ConnectionChecks.Service;
using PrideZa.Models.Connection;
using PrideZa.NotificationBase.Vm;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class Scene3DViewModel : Scene3DViewModelBase, IScene3DViewModel
	{
		/// <summary>
		/// Null until SetModel is called; drawing is skipped while it is null.
		/// </summary>
		private IConnectionDataModel? currentModel;

		public Scene3DViewModel(IScene3DRenderer scene3DRenderer, IMprlManager mprlManager, CI.K2Solver.IConFemSolverService femSolverService, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> generalSettings, Colors settingColors, Scene3d scene3d) : base(scene3DRenderer, mprlManager, femSolverService, sharedSettingsProvider, generalSettings, settingColors, scene3d)
		{
		}

		public void SetModel(IConnectionDataModel model)
		{
			currentModel = model;

			RenderModel();
		}

		protected override void OnViewportInitialized()
		{
			RenderModel();
		}

		private void RenderModel()
		{
			// Returns without drawing while either part is missing; whichever arrives later
			// triggers the draw.
			if (Viewport is null || currentModel == null)
			{
				return;
			}

			var connectionDataContract = currentModel.DataContract;

			// The using declaration disposes the connection-in-project when the method ends, after
			// the renderer has drawn from it.
			using var connectionInProject = CreateConnectionInProject(connectionDataContract);

			IConnectionDataRepository connectionDataRepository =
				CreateConnectionDataRepository(connectionInProject,
					connectionDataContract.HeaderData.AnalysisCheck);

			Scene3DRenderer.DrawDesignModel(connectionDataRepository, SceneType.ConnectionModel, new ConnectionDrawingSetup());
		}
	}


	public abstract class Scene3DViewModelBase : BindableBase, IViewportViewModel
	{
		private readonly IMprlManager mprlManager;
		private readonly CI.K2Solver.IConFemSolverService femSolverService;
		private readonly ISharedSettingsProvider sharedSettingsProvider;
		private readonly ISettings<GeneralSettings> generalSettings;
		private readonly Colors settingColors;
		private readonly Scene3d scene3d;

		private IViewport? viewport;

		protected Scene3DViewModelBase(IScene3DRenderer scene3DRenderer, IMprlManager mprlManager, CI.K2Solver.IConFemSolverService femSolverService, ISharedSettingsProvider sharedSettingsProvider,
			ISettings<GeneralSettings> generalSettings, Colors settingColors,
			Scene3d scene3d)
		{
			Scene3DRenderer = scene3DRenderer;
			this.mprlManager = mprlManager;
			this.femSolverService = femSolverService;
			this.settingColors = settingColors;
			this.scene3d = scene3d;

			this.sharedSettingsProvider = sharedSettingsProvider;
			this.generalSettings = generalSettings;
		}

		protected IScene3DRenderer Scene3DRenderer { get; }

		public IViewport? Viewport
		{
			get => viewport;
			// The renderer is initialized before the field is assigned and the change is raised;
			// the subclass draws after that, so it finds the new viewport.
			set
			{
				// A null value skips both renderer setup and the hook and only clears the field.
				if (value is not null)
				{
					Scene3DRenderer.InitializeViewport(value, settingColors, scene3d);
				}

				SetProperty(ref viewport, value);

				if (value is not null)
				{
					OnViewportInitialized();
				}
			}
		}

		protected ConnectionInProject CreateConnectionInProject(ConnectionDataContract connectionDataContract)
		{
			// Each call gets its own temporary storage, so no state carries over between draws.
			var storage = new TemporaryBlobStorage();

			// Node ID and analysis check both come from the contract's own header data.
			var result = new ConnectionInProject(mprlManager, storage, femSolverService, null, null, connectionDataContract, connectionDataContract.HeaderData.NodeId, null, sharedSettingsProvider, generalSettings, connectionDataContract.HeaderData.AnalysisCheck);

			return result;
		}

		protected static IConnectionDataRepository CreateConnectionDataRepository(ConnectionInProject connectionInProject, ConnectionHeaderData.AnalysisCheckType analysisType)
		{
			// Reads the connection model from the project object, so that object must not yet be
			// disposed when this is called.
			return SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(connectionInProject.GetModel().ConnectionModel, analysisType);
		}

		/// <summary>
		/// Called after the renderer is set up for a non-null viewport and the property change has
		/// been raised.
		/// </summary>
		protected abstract void OnViewportInitialized();
	}

	public interface IViewportViewModel
	{
		IViewport? Viewport { get; set; }
	}
}
