/*
 * Renders a preview of a connection design item into a viewport. The connection is built from the
 * wizard's arguments, the item's stored template is applied to it, the model is regenerated and
 * the result is handed to the renderer. The Viewport setter initializes the renderer before
 * raising PropertyChanged, and RedrawSceneAsync does nothing until a viewport exists. IsRedrawing
 * and RedrawingFailed expose progress. Failures are logged and flagged, not thrown.
 */
using System.Threading.Tasks;
using PrideZa.ConnectionChecks.Service;
using ConModeler.Data;
using PrideZa.ConDesignProposer.Common;
using CI.GraphicModel;
using SyneLin.MPRL;
using CI.K2Solver;
using PrideZa.ConnectionChecks.Service.TemplateConversions;
using PrideZa.ConnectionChecks.Service.TemplateApplication;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using ConModeler.ConnectionPlugIn;
using System.Linq;
using System;
using CI.Common.BlobStorage;
using SyneLin.Connections.Template.Conversions;
using GALVENO.Services.Common.Setup;
using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Providers;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.NotificationBase.Vm;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
	public class Scene3DViewModel : BindableBase, IScene3DViewModel
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("presentationlogic.viewmodels.wizard.scene3dvm");

		private readonly IScene3DRenderer scene3DRenderer;

		private readonly IConnectionBuilderService connectionBuilder;

		private readonly IConnectionDataContractFactory connectionDataContractFactory;

		private readonly IMprlManager mprlManager;

		private readonly IConFemSolverService femSolverService;

		private readonly ITemplateConversionService templateConversionService;

		private readonly ITemplateApplicator templateApplicator;

		private readonly ISharedSettingsProvider sharedSettingsProvider;

		private readonly ISettings<GeneralSettings> generalSettings;

		private readonly Colors settingColors;

		/// <summary>
		/// Used both to initialize each viewport and as the source of the default renderer type.
		/// </summary>
		private readonly Scene3d scene3d;

		private IViewport viewport;

		private RendererType viewportRenderer;

		private bool isRedrawing;

		private bool redrawingFailed;

		public IViewport Viewport
		{
			get
			{
				return this.viewport;
			}
			set
			{
				// The renderer is initialized before the property is stored and raised, so
				// PropertyChanged subscribers that redraw find the viewport ready. Setting null
				// skips initialization.
				if (value != null)
				{
					this.scene3DRenderer.InitializeViewport(value, this.settingColors, this.scene3d);
				}
				base.SetProperty<IViewport>(ref this.viewport, value, "Viewport");
			}
		}

		public RendererType ViewportRenderer
		{
			get
			{
				return this.viewportRenderer;
			}
			set
			{
				base.SetProperty<RendererType>(ref this.viewportRenderer, value, "ViewportRenderer");
			}
		}

		public bool IsRedrawing
		{
			get
			{
				return this.isRedrawing;
			}
			set
			{
				base.SetProperty<bool>(ref this.isRedrawing, value, "IsRedrawing");
			}
		}

		public bool RedrawingFailed
		{
			get
			{
				return this.redrawingFailed;
			}
			set
			{
				base.SetProperty<bool>(ref this.redrawingFailed, value, "RedrawingFailed");
			}
		}

		public Scene3DViewModel(IScene3DRenderer scene3DRenderer, IConnectionBuilderService connectionBuilder, IConnectionDataContractFactory connectionDataContractFactory, IMprlManager mprlManager, IConFemSolverService femSolverService, ITemplateConversionService templateConversionService, ITemplateApplicator templateApplicator, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> generalSettings, Colors settingColors, Scene3d scene3d)
		{
			this.scene3DRenderer = scene3DRenderer;
			this.connectionBuilder = connectionBuilder;
			this.connectionDataContractFactory = connectionDataContractFactory;
			this.mprlManager = mprlManager;
			this.femSolverService = femSolverService;
			this.templateConversionService = templateConversionService;
			this.templateApplicator = templateApplicator;
			this.sharedSettingsProvider = sharedSettingsProvider;
			this.generalSettings = generalSettings;
			this.settingColors = settingColors;
			this.scene3d = scene3d;
			// The field is assigned directly, so construction raises no PropertyChanged.
			this.viewportRenderer = scene3d.Standard3dGraphics;
		}

		/// <summary>
		/// conDesignItem only chooses between clearing and drawing; the drawn item comes from
		/// addConnectionSettings. The wizard passes its selected item as both.
		/// </summary>
		public async Task RedrawSceneAsync(IConDesignItem conDesignItem, IAddConnectionArguments addConnectionSettings)
		{
			if (Viewport == null)
			{
				return;
			}
			try
			{
				IsRedrawing = true;
				// Cleared on every attempt, so a failure flag from an earlier redraw does not
				// persist after one that succeeds.
				RedrawingFailed = false;
				if (conDesignItem == null)
				{
					scene3DRenderer.ClearScene();
				}
				else
				{
					await DrawConnectionSceneAsync(addConnectionSettings);
				}
			}
			catch (Exception ex)
			{
				// Exceptions are caught here, so the wizard's async void event handlers that await
				// this method do not receive them.
				RedrawingFailed = true;
				ideaLogger.LogWarning("Apply template with {Id} failed", ex, conDesignItem.ConDesignItemId);
			}
			finally
			{
				// Runs on success and on failure alike, so the busy state never stays set.
				IsRedrawing = false;
			}
		}

		private async Task DrawConnectionSceneAsync(IAddConnectionArguments addConnectionSettings)
		{
			IConDesignItem conDesignItem = addConnectionSettings.ConnectionDesignItem;
			(ConDataContract conDataContract, PrideZa.ConDesignProposer.Common.ConTypology sectionTypology) = await connectionBuilder.BuildConnectionAsync(addConnectionSettings);
			ConnectionDataContract connectionDataContract = CreateConnectionDataContract(conDataContract);
			// The design code from the arguments overrides whatever the built contract carries.
			connectionDataContract.HeaderData.DesignCode = addConnectionSettings.DesignCode;
			string templateXml = DecodeTemplateXml(conDesignItem);
			TemplateConversions templateMapping = templateConversionService.CreateConversions(connectionDataContract, templateXml);
			// Member mappings are remapped only when both typologies exist, differ by the !=
			// operator and share a TypologyCode. For example, an item stored with one typology
			// object and a build that returns another object with the same code has its mappings
			// moved from the stored typology to the built one.
			if (sectionTypology != null && conDesignItem.DesignData.Typology != null && sectionTypology != conDesignItem.DesignData.Typology && sectionTypology.TypologyCode == conDesignItem.DesignData.Typology.TypologyCode)
			{
				templateMapping = templateMapping.UpdateMemberMappings(conDesignItem.DesignData.Typology, sectionTypology);
			}
			// The repository is created and drawn inside the using block, before
			// ConnectionInProject is disposed.
			using (ConnectionInProject connectionInProject = CreateConnectionInProject(connectionDataContract))
			{
				ApplyTemplate(connectionInProject, templateXml, templateMapping, conDesignItem.DesignData.Typology);
				IConnectionDataRepository connectionDataRepository = SimpleConnectionDataRepositoryFactory.CreateConnectionDataRepository(connectionInProject.GetModel().ConnectionModel, connectionDataContract.HeaderData.AnalysisCheck);
				scene3DRenderer.DrawDesignModel(connectionDataRepository, SceneType.Drawing, new ConnectionDrawingSetup());
			}
		}

		private ConnectionDataContract CreateConnectionDataContract(ConDataContract conDataContract)
		{
			// The first connection's ID is used. With no connections, FirstOrDefault yields a
			// default pair, and reading Value.Header throws; RedrawSceneAsync catches that and
			// sets RedrawingFailed.
			Guid connectionId = conDataContract.Connections.FirstOrDefault().Value.Header.ConnectionID;
			return connectionDataContractFactory.Create(conDataContract, connectionId);
		}

		private static string DecodeTemplateXml(IConDesignItem conDesignItem)
		{
			// The template is kept Base64-encoded in the item's manufacture data and is decoded to
			// the XML text that the conversion service and the template application expect.
			return CI.Common.StringHelper.Base64Decode(conDesignItem.DesignData.Manufacture.GetTemplate());
		}

		private ConnectionInProject CreateConnectionInProject(ConnectionDataContract connectionDataContract)
		{
			// Each preview gets its own temporary blob storage.
			TemporaryBlobStorage blobStorage = new TemporaryBlobStorage();
			return new ConnectionInProject(mprlManager, blobStorage, femSolverService, null, null, connectionDataContract, connectionDataContract.HeaderData.NodeId, null, sharedSettingsProvider, generalSettings, connectionDataContract.HeaderData.AnalysisCheck);
		}

		private void ApplyTemplate(ConnectionInProject connectionInProject, string templateXml, TemplateConversions templateMapping, PrideZa.ConDesignProposer.Common.ConTypology typology)
		{
			connectionInProject.ApplyTemplate(templateXml, templateMapping, templateApplicator, typology);
			// The model is regenerated after the template is applied, so the drawing reflects the
			// template's result.
			connectionInProject.GetModel().FullRegenerateConnection();
		}
	}
}
