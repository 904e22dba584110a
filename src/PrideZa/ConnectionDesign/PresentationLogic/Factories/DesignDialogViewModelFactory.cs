/*
 * Builds the view models behind the connection design dialog and its viewers. Each view model that
 * shows a scene gets a new renderer from the renderer factory and the current color and scene
 * settings, wrapped in a new Scene3DViewModel together with the injected services. The design
 * dialog also receives its model inside a ModelHolder, while the two viewers receive the data
 * model service instead. The model viewer needs only that service and no scene.
 */
using SyneLin.MPRL;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionDesign.PresentationLogic.ViewModels;
using PrideZa.Models.Connection;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System.Threading.Tasks;

namespace PrideZa.ConnectionDesign.PresentationLogic.Factories
{
	public class DesignDialogViewModelFactory : IDesignDialogViewModelFactory
	{
		/// <summary>
		/// These services are stored once and passed by reference into every Scene3DViewModel this
		/// factory creates, so all scenes share them while each scene gets its own renderer.
		/// </summary>
		private readonly IMprlManager mprlManager;
		private readonly CI.K2Solver.IConFemSolverService conFemSolverService;
		private readonly ISharedSettingsProvider sharedSettingsProvider;
		private readonly ISettings<GeneralSettings> settings;
		private readonly IConnectionDataModelService connectionDataModelService;
		private readonly IScene3DRendererFactory scene3DRendererFactory;

		public DesignDialogViewModelFactory(IMprlManager mprlManager, CI.K2Solver.IConFemSolverService conFemSolverService, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> settings, IConnectionDataModelService connectionDataModelService, IScene3DRendererFactory scene3DRendererFactory)
		{
			this.mprlManager = mprlManager;
			this.conFemSolverService = conFemSolverService;
			this.sharedSettingsProvider = sharedSettingsProvider;
			this.settings = settings;
			this.connectionDataModelService = connectionDataModelService;
			this.scene3DRendererFactory = scene3DRendererFactory;
		}

		/// <summary>
		/// Each view model gets its own renderer and Scene3DViewModel, so dialogs never share a
		/// scene. Colors and scene settings are fetched on each call.
		/// </summary>
		public async Task<IDesignDialogViewModel> CreateAsync(IConnectionDataModel model)
		{
			var modelHolder = new ModelHolder(model);

			// The two settings are awaited one after the other, and the view model is built only
			// after both have arrived.
			var colors = await settings.FetchAsync(root => root.Graphics.Colors);
			var scene3d = await settings.FetchAsync(root => root.Graphics.Scene3d);

			// The renderer is created here, after the settings fetch, and goes only to this one
			// Scene3DViewModel.
			return new DesignDialogViewModel(new Scene3DViewModel(scene3DRendererFactory.Create(), mprlManager, conFemSolverService, sharedSettingsProvider, settings, colors, scene3d), modelHolder);
		}

		/// <summary>
		/// Same scene setup as CreateAsync, without a model; the project is set later through
		/// IdeaProjectModel.
		/// </summary>
		public async Task<IdeaConViewerViewModel> CreateIdeaConViewerViewModelAsync()
		{
			var colors = await settings.FetchAsync(root => root.Graphics.Colors);
			var scene3d = await settings.FetchAsync(root => root.Graphics.Scene3d);

			return new IdeaConViewerViewModel(new Scene3DViewModel(scene3DRendererFactory.Create(), mprlManager, conFemSolverService, sharedSettingsProvider, settings, colors, scene3d), connectionDataModelService);
		}

		public async Task<WsConViewerViewModel> CreateWsConViewerViewModelAsync()
		{
			var colors = await settings.FetchAsync(root => root.Graphics.Colors);
			var scene3d = await settings.FetchAsync(root => root.Graphics.Scene3d);

			return new WsConViewerViewModel(new Scene3DViewModel(scene3DRendererFactory.Create(), mprlManager, conFemSolverService, sharedSettingsProvider, settings, colors, scene3d), connectionDataModelService);
		}

		/// <summary>
		/// Needs no scene or settings, so it completes synchronously.
		/// </summary>
		public Task<ModelViewerViewModel> CreateModelViewerViewModelAsync()
		{
			return Task.FromResult(new ModelViewerViewModel(connectionDataModelService));
		}
	}

	/// <summary>
	/// Every method returns a task, so callers use the same await pattern even for the model
	/// viewer, whose task is already complete.
	/// </summary>
	public interface IDesignDialogViewModelFactory
	{
		Task<IDesignDialogViewModel> CreateAsync(IConnectionDataModel model);
		
		Task<IdeaConViewerViewModel> CreateIdeaConViewerViewModelAsync();
		
		Task<WsConViewerViewModel> CreateWsConViewerViewModelAsync();
		
		Task<ModelViewerViewModel> CreateModelViewerViewModelAsync();
	}

	/// <summary>
	/// Called once for each scene view model that DesignDialogViewModelFactory builds.
	/// </summary>
	public interface IScene3DRendererFactory
	{
		IScene3DRenderer Create();
	}
}
