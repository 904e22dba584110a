/*
 * Assembles the new-connection wizard and the view models for its design items. The constructor
 * stores the injected services and also builds the geometry definition factory and reader itself,
 * sharing one file system and one path manager between them. CreateAsync first fetches the initial
 * defaults and builds the property view model, which also serves as the code type source. It then
 * reads, sorts and groups the geometry definitions into a row-by-column grid plus three predefined
 * entries, and attaches the remaining child view models. FetchPicturesAsync and CreateVmAsync work
 * as a pair: pictures come from one repository call keyed by design item id and are then looked up
 * per item.
 */
using SyneLin.MPRL;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionChecks.IdeaProject.Models;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionChecks.Service.TemplateApplication;
using PrideZa.ConnectionChecks.Service.TemplateConversions;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;
using PrideZa.PropertyGrid;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CI.K2Solver;
using PrideZa.Connections.PresentationLogic.Properties;
using SyneLin.WsLibCssService;

namespace PrideZa.Connections.PresentationLogic.Factories
{
	/// <summary>
	/// Factory for creating new item wizard. Main factory for wizard ViewModels. 
	/// </summary>
	public class NewItemWizardViewModelFactory : INewItemWizardViewModelFactory, IConnectionDesignItemViewModelFactory
	{
		private readonly IConDesignRepository designRepository;
		private readonly IDesignSetSynchronizer designSetSynchronizer;
		private readonly IAddConnectionHandler addConnectionHandler;
		private readonly ICollectionViewService collectionViewService;
		private readonly IConnectionTemplateGetter connectionTemplateGetter;
		/// <summary>
		/// Not injected: constructed in the constructor from the file system, a new path manager, a
		/// new proposal filter and a new geometry factory.
		/// </summary>
		private readonly IGeometryDefinitionViewModelFactory geometryDefinitionViewModelFactory;
		private readonly IWizardGeometryDefinitionReader wizardGeometryDefinitionReader;
		private readonly IPropertyGrid propertyGrid;
		private readonly ISharedSettingsProvider sharedSettingsProvider;
		private readonly ISettings<GeneralSettings> settings;
		private readonly IErrorHandler errorHandler;
		private readonly IConnectionBuilderService connectionBuilderService;
		private readonly IScene3DRenderer scene3DRenderer;
		private readonly IConnectionDataContractFactory connectionDataContractFactory;
		private readonly IMprlManager mprlManager;
		private readonly IConFemSolverService conFemSolverService;
		private readonly ITemplateConversionService templateConversionService;
		private readonly ITemplateApplicator templateApplicator;
		private readonly IIdeaSetMetadataSource ideaSetMetadataSource;

		public NewItemWizardViewModelFactory(IConDesignRepository designRepository, IDesignSetSynchronizer designSetSynchronizer, IAddConnectionHandler addConnectionHandler,
			ICollectionViewService collectionViewService, IPropertyGrid propertyGrid, IFileSystem fileSystem, ISharedSettingsProvider sharedSettingsProvider, ISettings<GeneralSettings> settings,
			IErrorHandler errorHandler, IConnectionTemplateGetter connectionTemplateGetter, IConnectionBuilderService connectionBuilderService, IScene3DRenderer scene3DRenderer,
			IConnectionDataContractFactory connectionDataContractFactory, IMprlManager mprlManager, IConFemSolverService conFemSolverService, 
			ITemplateConversionService templateConversionService, ITemplateApplicator templateApplicator, IIdeaProjectFactory ideaProjectFactory,
			IIdeaSetMetadataSource ideaSetMetadataSource)
		{
			this.designRepository = designRepository;
			this.designSetSynchronizer = designSetSynchronizer;
			this.addConnectionHandler = addConnectionHandler;
			this.collectionViewService = collectionViewService;
			this.propertyGrid = propertyGrid;
			this.sharedSettingsProvider = sharedSettingsProvider;
			this.settings = settings;
			this.errorHandler = errorHandler;
			this.connectionTemplateGetter = connectionTemplateGetter;
			this.connectionBuilderService = connectionBuilderService;
			this.scene3DRenderer = scene3DRenderer;
			this.connectionDataContractFactory = connectionDataContractFactory;
			this.mprlManager = mprlManager;
			this.conFemSolverService = conFemSolverService;
			this.templateConversionService = templateConversionService;
			this.templateApplicator = templateApplicator;
			this.ideaSetMetadataSource = ideaSetMetadataSource;
			IProposalFilterWrapper proposalFilterWrapper = new ProposalFilterWrapper(new ProposalFilter());
			IGeometryDefinitionPictureFactory pictureFactory = new GeometryDefinitionPictureFactory(fileSystem);
			IWizardPathManager wizardPathManager = new WizardPathManager();
			IAddConnectionGeometryFactory addConnectionGeometryFactory = new AddConnectionGeometryFactory();
			geometryDefinitionViewModelFactory = new GeometryDefinitionViewModelFactory(pictureFactory, wizardPathManager, proposalFilterWrapper, addConnectionGeometryFactory);
			// The reader and the picture factory receive the same path manager instance.
			wizardGeometryDefinitionReader = new WizardGeometryDefinitionReader(fileSystem, wizardPathManager);
		}

		public async Task<INewItemWizardViewModel> CreateAsync(bool isFirstConnection, CodeType designCode, Action onFinishedCallback)
		{
			// The defaults are fetched first because SpecifyPropertiesViewModel takes them in its
			// constructor.
			var selectedDefaults = await settings.FetchAsync(root => root.NewProjectDefaults.InitialSettings);
			SpecifyPropertiesViewModel specifyProperties = new SpecifyPropertiesViewModel(propertyGrid, sharedSettingsProvider,
				selectedDefaults, isFirstConnection, designCode);

			NewItemWizardViewModel newWizard = new NewItemWizardViewModel(designRepository, designSetSynchronizer, connectionTemplateGetter, new WizardStateManager(), isFirstConnection);
			newWizard.DesignItems = new DesignItemCollectionViewModel(collectionViewService, this);
			// specifyProperties must exist before this call, since it is passed on as the code
			// type view model and ends up in the seismic entry.
			newWizard.GeometryDefinitions = await CreateGeometryDefinitions(specifyProperties);
			newWizard.CrossSectionsSelection = new CrossSectionsSelectionViewModel();
			newWizard.DesignSetSelection = new DesignSetSelectionViewModel();
			newWizard.SpecifyProperties = specifyProperties;
			newWizard.PinFilter = new WizardPinFilter(specifyProperties);
			newWizard.AnchoringDeviceFilter = new AnchoringDeviceFilter(specifyProperties);
			newWizard.SearchBox = new SearchBoxViewModel();
			// The colors and 3D scene settings are awaited while the arguments are evaluated, left
			// to right, before the Scene3DViewModel constructor runs.
			newWizard.Scene3D = new Scene3DViewModel(scene3DRenderer, connectionBuilderService, connectionDataContractFactory, mprlManager, conFemSolverService, templateConversionService,templateApplicator, sharedSettingsProvider, settings,
				colors: await settings.FetchAsync(root => root.Graphics.Colors),
				scene3d: await settings.FetchAsync(root => root.Graphics.Scene3d));
			// newWizard itself fills two argument positions, and onFinishedCallback is handed on
			// to this view model unchanged.
			newWizard.AddConnection = new AddConnectionViewModel(addConnectionHandler, sharedSettingsProvider, errorHandler, newWizard, newWizard, onFinishedCallback);
			newWizard.Metrics = new Metrics(newWizard, ideaSetMetadataSource);

			return newWizard;
		}

		public async Task<IDictionary<Guid, byte[]>> FetchPicturesAsync(IEnumerable<ConDesignItem> items, CancellationToken cancellationToken)
		{
			// The filter checks PictureId but the list collects ConDesignItemId, so the returned
			// dictionary is keyed by design item id, matching the lookup in CreateVmAsync.
			// Distinct drops repeats: items with ids A, A and B that all have pictures give the
			// list [A, B].
			List<Guid> pictureIds = items
				.Where(i => i.PictureId != Guid.Empty)
				.Select(i => i.ConDesignItemId)
				.Distinct()
				.ToList();

			// When no item has a picture, an empty dictionary is returned without calling the
			// repository.
			if (pictureIds.Count == 0)
			{
				return new Dictionary<Guid, byte[]>();
			}

			// ConfigureAwait(false) lets the continuation run without the captured context; the
			// repository's dictionary is returned as is.
			return await designRepository.GetPicturesByDesignItemsIdsAsync(pictureIds, cancellationToken).ConfigureAwait(false);
		}

		public Task<IConnectionDesignItemViewModel> CreateVmAsync(IConDesignItem item, ConDesignSetType setType, IDictionary<Guid, byte[]> picturesById, CancellationToken cancellationToken)
		{
			byte[] picture = null;
			// A null dictionary leaves picture null through the ?. operator, and a missing key
			// sets it to null through TryGetValue. In both cases the view model gets a null
			// picture.
			picturesById?.TryGetValue(item.ConDesignItemId, out picture);
			var tooltip = CreateTooltip(item);

			// No work is awaited; the view model is built synchronously and wrapped in a completed
			// task.
			return Task.FromResult<IConnectionDesignItemViewModel>(new ConnectionDesignItemViewModel(item, picture, tooltip, setType));
		}

		private static string CreateTooltip(IConDesignItem item)
		{
			// Items for which IsIdeaSetItem is false show their name as is; the others use the
			// name as a neutral-language key into the IdeaSetItems resources.
			if (item.IsIdeaSetItem() == false)
			{
				return item.Name;
			}

			return TranslationHelper.GetByNeutralStringAsKey(item.Name, IdeaSetItems.ResourceManager, nameof(IdeaSetItems));
		}

		private async Task<IGeometryDefinitionsViewModel> CreateGeometryDefinitions(ICodeTypeViewModel codeTypeViewModel)
		{
			List<IGeometryDefinitionGroupViewModel[]> groupViewModels = new List<IGeometryDefinitionGroupViewModel[]>();
			// Sorting by Order then Column happens before grouping by Row. GroupBy keeps source
			// order inside each group, so each row's definitions stay in Order-then-Column
			// sequence, and the rows themselves are then sorted by row number.
			IEnumerable<List<WizardGeometryDefinition>> groupedGeometryDefinitionss = (await wizardGeometryDefinitionReader.ReadAsync()).OrderBy(d => d.Order).ThenBy(d => d.Column).
				GroupBy(d => d.Row).OrderBy(group => group.Key).Select(group => group.ToList());
			
			foreach (List<WizardGeometryDefinition> geometryDefinitions in groupedGeometryDefinitionss)
			{
				// Column groups come in order of first appearance in that sequence, not by column
				// number. In a row with (Order 2, Column 0) and (Order 1, Column 3), the Column 3
				// group comes first. The columns of one row are created concurrently, while rows
				// are handled one after another.
				IGeometryDefinitionGroupViewModel[] viewModels = await Task.WhenAll(geometryDefinitions.GroupBy(d => d.Column)
					.Select(geometryDefinitionViewModelFactory.CreateForTypologyGroupAsync));
				groupViewModels.Add(viewModels);
			}
			
			// The predefined entries are built only after all grid rows are done.
			IGeometryDefinitionViewModel[] predefinedViewModels = await CreatePredefinedGroup(codeTypeViewModel);
			return new GeometryDefinitionsViewModel(groupViewModels, predefinedViewModels);
		}

		private async Task<IGeometryDefinitionViewModel[]> CreatePredefinedGroup(ICodeTypeViewModel codeTypeViewModel)
		{
			IGeometryDefinitionViewModel allGeometries = await geometryDefinitionViewModelFactory.CreateAllGeometriesAsync();

			IGeometryDefinitionViewModel allTimer = await geometryDefinitionViewModelFactory.CreateAllTimberAsync();

			IGeometryDefinitionViewModel allSeismic = await geometryDefinitionViewModelFactory.CreateAllSeismicAsync(codeTypeViewModel);


			// The array order is fixed as all geometries, timber, seismic, and the three entries
			// are awaited one after another.
			return new [] { allGeometries, allTimer, allSeismic };
		}
	}
}
