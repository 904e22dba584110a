/*
 * Drives the wizard for choosing a design item to add as a connection. The first run of
 * LoadedCommand restores saved selections, builds item view models from local repository data,
 * subscribes to the child view models' PropertyChanged events and filters the list. It then
 * refreshes the list from a cloud pull, falling back to the cache. The child view models are set
 * through public properties and are dereferenced without null checks, so they must all be assigned
 * before LoadedCommand runs. Filter changes re-run ApplyFilter, while selection, geometry and
 * viewport changes redraw the 3D preview. OnAdding saves the selections that LoadAsync restores,
 * and Dispose cancels loading and unhooks the handlers.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using PrideZa.Mvvm.Command;
using PrideZa.Connections.PresentationLogic.Helpers;
using System.Threading;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConDesignProposer.Common;
using SyneLin.WsLibCssService;
using GALVENO.StructModel.CodeEditions;
using System.Linq;
using System.Collections.Generic;
using PrideZa.ConDesignProposer.Common.Exceptions;
using System.ComponentModel;
using PrideZa.Diagnostics;
using PrideZa.NotificationBase.Vm;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
	public class NewItemWizardViewModel : BindableBase, INewItemWizardViewModel, IDisposable, IAddConnectionArgumentsProvider, IOnAddingHandler
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("presentationlogic.viewmodels.wizard.newitemwizardviewmodel");

		/// <summary>
		/// Only Dispose cancels this source. LoadAsync checks it after the local load so that a
		/// disposed wizard does not restore geometry or subscribe handlers. Its token is never
		/// passed to the loaders, which use the token LoadedCommand supplies.
		/// </summary>
		private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

		private readonly IConDesignRepository designRepository;

		private readonly IDesignSetSynchronizer designSetSynchronizer;

		private readonly IConnectionTemplateGetter connectionTemplateGetter;

		private readonly IWizardStateManager stateManager;

		/// <summary>
		/// Set at the start of LoadAsync, before any await, so a repeated LoadedCommand returns at
		/// once. Dispose uses it to decide whether handlers may have been subscribed.
		/// </summary>
		private bool isLoaded;

		private bool isLoading;

		private bool isDownloading;

		private readonly bool isFirstConnection;

		/// <summary>
		/// Incremented on every SelectedItem change, including a change to no selection, and
		/// reported with the add event in OnAdding.
		/// </summary>
		private int selectionCounter = 0;

		public IAsyncDelegateCommand LoadedCommand { get; }

		public ICommand SearchBoxGotGocusCommand { get; }

		public IDesignItemCollectionViewModel DesignItems { get; set; }

		public IGeometryDefinitionsViewModel GeometryDefinitions { get; set; }

		public ICrossSectionsSelectionViewModel CrossSectionsSelection { get; set; }

		public IDesignSetSelectionViewModel DesignSetSelection { get; set; }

		public ISpecifyPropertiesViewModel SpecifyProperties { get; set; }

		public IWizardFilter PinFilter { get; set; }

		public IWizardFilter AnchoringDeviceFilter { get; set; }

		public IAddConnectionViewModel AddConnection { get; set; }

		public ISearchBoxViewModel SearchBox { get; set; }

		public IScene3DViewModel Scene3D { get; set; }

		public IMetrics Metrics { get; set; }

		public bool IsLoading
		{
			get
			{
				return this.isLoading;
			}
			set
			{
				base.SetProperty<bool>(ref this.isLoading, value, "IsLoading");
			}
		}

		public bool IsDownloading
		{
			get
			{
				return this.isDownloading;
			}
			set
			{
				base.SetProperty<bool>(ref this.isDownloading, value, "IsDownloading");
			}
		}

		public NewItemWizardViewModel(IConDesignRepository designRepository, IDesignSetSynchronizer designSetSynchronizer, IConnectionTemplateGetter connectionTemplateGetter, IWizardStateManager stateManager, bool isFirstConnection)
		{
			this.designRepository = designRepository;
			this.designSetSynchronizer = designSetSynchronizer;
			this.connectionTemplateGetter = connectionTemplateGetter;
			this.stateManager = stateManager;
			this.isFirstConnection = isFirstConnection;
			// Dispose cancels a running load through LoadedCommand.Cancel, in addition to the
			// token source above.
			this.LoadedCommand = new AsyncDelegateCommand(LoadAsync);
			// Metrics is read when the command executes, not here, so it may be assigned after
			// construction.
			this.SearchBoxGotGocusCommand = new DelegateCommand(() => this.Metrics.SendSearchBoxGotFocus());
		}

		public void Dispose()
		{
			// Dispose sets GeometryDefinitions to null at its end, so a second Dispose call
			// returns here. Cleanup is also skipped entirely if GeometryDefinitions was never
			// assigned.
			if (GeometryDefinitions == null)
			{
				return;
			}
			if (isLoaded)
			{
				this.UnsubscribeEvents();
			}
			// Cancel must run before the source is disposed, because calling Cancel on a disposed
			// CancellationTokenSource throws ObjectDisposedException.
			this.cancellationTokenSource.Cancel();
			LoadedCommand.Cancel();
			this.cancellationTokenSource.Dispose();
			this.GeometryDefinitions?.Dispose();
			this.GeometryDefinitions = null;
		}

		private void ApplyFilter()
		{
			// The selected geometry definition is itself one of the six filters handed to
			// DesignItems, so changing geometry changes which items pass.
			IWizardFilter[] filters = new IWizardFilter[]
			{
				GeometryDefinitions.SelectedGeometryDefinition,
				this.CrossSectionsSelection,
				this.DesignSetSelection,
				this.SearchBox,
				this.PinFilter,
				this.AnchoringDeviceFilter
			};
			DesignItems.FilterItems(filters);
		}

		private async Task LoadAsync(CancellationToken cancellationToken)
		{
			if (isLoaded)
			{
				return;
			}
			isLoaded = true;
			IsLoading = true;
			// The design set and cross-section selections are restored before any items exist, so
			// their saved values are already in place when ApplyFilter first runs.
			stateManager.Restore(DesignSetSelection);
			stateManager.Restore(CrossSectionsSelection);
			await LoadLocalItemsAsync(cancellationToken);
			if (cancellationTokenSource.IsCancellationRequested)
			{
				return;
			}
			// Geometry is restored before SubscribeEvents, so this restore does not trigger
			// OnGeometryDefinitionsChanged. For that reason the materials section is updated by
			// hand just below.
			stateManager.Restore(GeometryDefinitions);
			if (GeometryDefinitions.SelectedGeometryDefinition != null)
			{
				SpecifyProperties.ShowMaterialsSection(GeometryDefinitions.SelectedGeometryDefinition.MaterialsEditable);
			}
			SubscribeEvents();
			ApplyFilter();
			// Runs after SubscribeEvents and ApplyFilter, so any property change this restore
			// raises on DesignItems reaches OnDesignItemsChanged and acts on the filtered list.
			stateManager.Restore(DesignItems);
			// IsLoading is cleared before the remote download, so the list built from local data
			// is usable while IsDownloading is true.
			IsLoading = false;
			await LoadRemoteItemsAsync(cancellationToken);
		}

		private async Task LoadLocalItemsAsync(CancellationToken cancellationToken)
		{
			// Must complete before LocalConDesignItems and ConDesignSets are read.
			await designRepository.InitializeIdeaSetAsync();
			IEnumerable<ConDesignItem> conDesignItems = designRepository.LocalConDesignItems;
			IQueryable<ConDesignSet> conDesignSets = designRepository.ConDesignSets;
			DesignSetSelection.DesignSets = conDesignSets;
			await DesignItems.CreateItemsViewModelsAsync(conDesignItems, conDesignSets, cancellationToken);
		}

		private void SubscribeEvents()
		{
			GeometryDefinitions.PropertyChanged += OnGeometryDefinitionsChanged;
			CrossSectionsSelection.PropertyChanged += OnFilterChanged;
			CrossSectionsSelection.PropertyChanged += this.Metrics.SendCrossSelectionEvent;
			DesignSetSelection.PropertyChanged += OnFilterChanged;
			DesignSetSelection.PropertyChanged += this.Metrics.SendDesignSetChanged;
			SearchBox.PropertyChanged += OnFilterChanged;
			DesignItems.PropertyChanged += OnDesignItemsChanged;
			SpecifyProperties.PropertyChanged += SpecifyPropertiesChanged;
			Scene3D.PropertyChanged += Scene3DPropertyChanged;
		}

		private void UnsubscribeEvents()
		{
			GeometryDefinitions.PropertyChanged -= OnGeometryDefinitionsChanged;
			CrossSectionsSelection.PropertyChanged -= OnFilterChanged;
			CrossSectionsSelection.PropertyChanged -= this.Metrics.SendCrossSelectionEvent;
			DesignSetSelection.PropertyChanged -= OnFilterChanged;
			DesignSetSelection.PropertyChanged -= this.Metrics.SendDesignSetChanged;
			SearchBox.PropertyChanged -= OnFilterChanged;
			DesignItems.PropertyChanged -= OnDesignItemsChanged;
			SpecifyProperties.PropertyChanged -= SpecifyPropertiesChanged;
			Scene3D.PropertyChanged -= Scene3DPropertyChanged;
		}

		/// <summary>
		/// Reacts to any property change on GeometryDefinitions, whatever its name, then refilters
		/// and redraws the preview for the current selection. As an async void handler, it cannot
		/// be awaited by its caller.
		/// </summary>
		private async void OnGeometryDefinitionsChanged(object sender, PropertyChangedEventArgs e)
		{
			// SelectedGeometryDefinition is null-checked here, as in LoadAsync.
			if (GeometryDefinitions.SelectedGeometryDefinition != null)
			{
				SpecifyProperties.ShowMaterialsSection(GeometryDefinitions.SelectedGeometryDefinition.MaterialsEditable);
			}
			ApplyFilter();
			IAddConnectionArguments settings = this.GetSettingsFor3D();
			await Scene3D.RedrawSceneAsync(DesignItems.SelectedItem?.ConnectionDesignItem, settings);
		}

		private IAddConnectionArguments GetSettingsFor3D()
		{
			// The preview prefers the selected item's own design code. NewItemDesignCode is used
			// only when no item is selected or the item has no code.
			CodeType designCode = SpecifyProperties.NewItemDesignCode;
			if (DesignItems.SelectedItem?.ConnectionDesignItem.DesignCode != null)
			{
				designCode = GetCodeType(DesignItems.SelectedItem?.ConnectionDesignItem.DesignCode);
			}
			// Loads are not built for the preview. CreateArguments, used when actually adding,
			// keeps the default of true.
			return CreateConnectionArguments(designCode, false);
		}

		/// <summary>
		/// ignoreCase is true, so a lower-case member name parses to the matching CodeType member.
		/// A string that names no member makes Enum.Parse throw ArgumentException.
		/// </summary>
		private static CodeType GetCodeType(string designCode) => (CodeType)Enum.Parse(typeof(CodeType), designCode, true);

		private void OnFilterChanged(object sender, PropertyChangedEventArgs e)
		{
			ApplyFilter();
		}

		private async void OnDesignItemsChanged(object sender, PropertyChangedEventArgs e)
		{
			// DesignItems raises other property changes too; only a change of selection updates
			// properties and redraws.
			if (e.PropertyName != "SelectedItem")
			{
				return;
			}
			selectionCounter++;
			SpecifyProperties.SelectDesignItem(DesignItems.SelectedItem?.ConnectionDesignItem);
			IAddConnectionArguments settings = this.GetSettingsFor3D();
			await Scene3D.RedrawSceneAsync(DesignItems.SelectedItem?.ConnectionDesignItem, settings);
		}

		private void SpecifyPropertiesChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "NewItemDesignCode")
			{
				return;
			}
			ApplyFilter();
		}

		private async void Scene3DPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The condition is an equality test on "Viewport". A redraw happens only after a
			// non-null viewport has been set, which the Viewport setter initializes before
			// raising, and only while an item is selected.
			if (!(e.PropertyName != "Viewport") && Scene3D.Viewport != null && DesignItems.SelectedItem != null)
			{
				IAddConnectionArguments settings = this.GetSettingsFor3D();
				await Scene3D.RedrawSceneAsync(DesignItems.SelectedItem.ConnectionDesignItem, settings);
			}
		}

		private async Task LoadRemoteItemsAsync(CancellationToken cancellationToken)
		{
			IsDownloading = true;
			try
			{
				await designSetSynchronizer.PullAllDataFromCloudAsync(cancellationToken);
			}
			catch (Exception)
			{
				// Any failure of the cloud pull, including cancellation, falls back to the cache.
				// Whatever the repository holds afterwards is listed in either case.
				await LoadCachedItemsAsync(cancellationToken);
			}
			// Reads ConDesignItems rather than the LocalConDesignItems used in
			// LoadLocalItemsAsync, so this second build can include synchronized data.
			IQueryable<ConDesignItem> conDesignItems = designRepository.ConDesignItems;
			IQueryable<ConDesignSet> conDesignSets = designRepository.ConDesignSets;
			DesignSetSelection.DesignSets = conDesignSets;
			await DesignItems.CreateItemsViewModelsAsync(conDesignItems, conDesignSets, cancellationToken);
			IsDownloading = false;
		}

		/// <summary>
		/// Never rethrows. Cancellation, whether thrown directly or wrapped as the inner exception
		/// of a sync exception, is logged at debug level; any other error is logged as a warning.
		/// </summary>
		private async Task LoadCachedItemsAsync(CancellationToken cancellationToken)
		{
			try
			{
				await designSetSynchronizer.LoadAllDataFromCacheAsync(cancellationToken);
			}
			catch (TaskCanceledException)
			{
				ideaLogger.LogDebug("New item wizard loading was canceled");
			}
			catch (ConnectionLibrarySyncException syncException) when (syncException.InnerException is TaskCanceledException)
			{
				ideaLogger.LogDebug("New item wizard loading was canceled");
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("New item wizard failed to load cached design items", ex);
			}
		}

		/// <summary>
		/// Used for the actual add, so it always takes NewItemDesignCode and builds loads. The
		/// preview instead prefers the selected item's code.
		/// </summary>
		public IAddConnectionArguments CreateArguments()
		{
			return CreateConnectionArguments(SpecifyProperties.NewItemDesignCode);
		}

		private AddConnectionArguments CreateConnectionArguments(CodeType codeType, bool buildLoads = true)
		{
			// Null when nothing is selected, and Geometry below is null when no geometry
			// definition is selected.
			IConDesignItem connectionDesignItem = DesignItems.SelectedItem?.ConnectionDesignItem;
			return new AddConnectionArguments
			{
				IsFirstItem = isFirstConnection,
				Geometry = GeometryDefinitions.SelectedGeometryDefinition?.AddConnectionGeometry,
				ConnectionDesignItem = connectionDesignItem,
				ConnectionTemplate = connectionTemplateGetter.GetTemplate(connectionDesignItem),
				DesignCode = codeType,
				CodeEditionData = (ICodeEditionData)SpecifyProperties.CodeEditionData,
				NewItemName = SpecifyProperties.NewItemName,
				NewItemDescription = SpecifyProperties.NewItemDescription,
				NewItemMaterialDefaults = SpecifyProperties.NewItemMaterialDefaults,
				BuildLoads = buildLoads
			};
		}

		public void OnAdding(AddConnectionEventType eventType)
		{
			// Saves the same four view models whose state LoadAsync restores, so the next wizard
			// opens with these selections.
			stateManager.Save(DesignItems, GeometryDefinitions, CrossSectionsSelection, this.DesignSetSelection);
			this.Metrics.SendAddEvent(eventType, selectionCounter);
		}
	}
}
