/*
 * Watches the Redux store and, when the selection or storage changes, rebuilds an immutable
 * structural model over the stored containers and wraps it in a FakeIdeaProject. For a selected
 * connection point or substructure, it points Data at a wizard view model that is created once and
 * then reused. Both wizards raise OnFinish into Control_OnFinish. That handler deletes the
 * selected connection points that still exist through the Connections module. It then dispatches
 * one sequence: replace the storage with the wizard's storage, save the project, and reselect the
 * items if any were deleted. An empty selection, or one without typed entities, clears CurrentItem
 * and Data.
 */
using SyneLin.OpenModel.Message;
using SyneLin.StucturalModelFromOpenModel;
using PrideZa.AppAutomation;
using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.SMemberModel;
using PrideZa.Store.Actions;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Configurator.FakeData;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Linq;
using GALVENO.StructModel;
using CI.Geometry3D;
using CI.DataModel;
using PrideZa.Diagnostics;
using System.Collections.Immutable;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using System.Reactive.Linq;
using GALVENO.UI.Common.Mvvm;
using CI.Common.Store.Actions;
using PrideZa.Translation;
using GALVENO.Services.Common;

namespace PrideZa.Configurator.ViewModels
{
    public class MainViewModel : ReduxViewModelBase<State>
    {
        /// <summary>
        /// These services are used only in Control_OnFinish: saving the project, looking up the
        /// Connections module, and reselecting items.
        /// </summary>
        private readonly IProjectService projectService;
        private readonly IModuleService moduleService;
        private readonly IBimService bimService;

        /// <summary>
        /// Holds the last connection point or substructure matched in the selection loop, or null
        /// after a clearing case.
        /// </summary>
        private IModelItem currentItem;

        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.configurator.viewmodels.mainviewmodel");

        public MainViewModel(IStore<State> store, IErrorHandler errorHandler, IDialogService ds, IProjectService projectService, IModuleService moduleService, IBimService bimService)
            : base(store, errorHandler, ds)
        {
            this.projectService = projectService;
            this.moduleService = moduleService;
            this.bimService = bimService;

            SubsribeStoreChanges();
        }

        public IModelItem CurrentItem
        {
            get => currentItem;
            set => SetProperty(ref currentItem, value);
        }

        /// <summary>
        /// Holds whichever wizard handled the last matching selected item, so with a mixed
        /// selection the last item in the list wins.
        /// </summary>
        public BIMWizardVM Data { get; private set; }		
		
		/// <summary>
		/// Each wizard is created on first need and kept afterwards, so its OnFinish handler is
		/// attached only once.
		/// </summary>
		public BIMWizardVMConnection DataCon { get; private set; }
		public BIMWizardVMSMember DataSmem { get; private set; }		



        protected override IDisposable SubscribeStoreChangesInternal(IStore<State> store)
        {
            // The anonymous key compares SelectedItems and Storage by their Equals, so changes to
            // any other part of the state do not rerun the handler.
            return store.DistinctUntilChanged(state => new { state.SelectedItems, state.Storage })
                .Subscribe(state =>
                {
                    try
                    {
                        // Items whose Type is exactly SelectedItem carry no entity type and are
                        // treated like an empty selection. Only Data is cleared here; DataCon and
                        // DataSmem stay alive for reuse.
                        if (state.SelectedItems == null ||
                            state.SelectedItems.Count == 0 ||
                            state.SelectedItems.TrueForAll(i => i.Type == typeof(SelectedItem)))
                        {
                            CurrentItem = null;
                            Data = null;
                            RaisePropertyChanged(nameof(Data));
                            return;
                        }

                        // The storage, the model proxy and its indexes are rebuilt from the
                        // current state on every triggering change.
                        ContainerStorageImmutable storage = new ContainerStorageImmutable(state.Storage);
                        StructuralModelProxyImmutable strModelImmut = new StructuralModelProxyImmutable(storage, state.Project.ServiceInputParam.StructuralModel);

                        StructModelIndexFactory modelIndexesFactory = new StructModelIndexFactory(storage);
                        StructModelIndexes structModelIndexes = new StructModelIndexes(storage, "SMIndexProxy", modelIndexesFactory);
                        strModelImmut.StructModelIndexes = structModelIndexes;
                        // The indexes are created before the factories are assigned and before any
                        // item lookup below.
                        strModelImmut.StructModelIndexes.CreateAllIndexes();
                        // we do not store all item factories, but there are needed when setting data in Member
                        strModelImmut.GeomItemFactory = new GeomItemFactory3D(storage);
                        strModelImmut.LoadingFactory = new LoadingItemFactoryEC(storage);
                        strModelImmut.StructureItemFactory = new StructureItemFactory(storage);


                        // The fake project gets a new ServiceInputData built from the project's
                        // input, with StructuralModel replaced by the immutable proxy, plus the
                        // project's location and info.
                        FakeIdeaProject fp = new FakeIdeaProject(new ServiceInputData(state.Project.ServiceInputParam) { StructuralModel = strModelImmut }, state.Project.ProjectLocation, state.Project.ProjectInfo);

                        // Items whose type matches neither branch are skipped. If no item matches,
                        // Data keeps its previous value and still receives the import messages
                        // below.
                        foreach (SelectedItem i in state.SelectedItems)
                        {
                            // IsAssignableFrom also accepts types derived from or implementing
                            // IConnectionPoint.
                            if (typeof(IConnectionPoint).IsAssignableFrom(i.Type))
                            {
                                var item = fp.ServiceInputParam.StructuralModel?.ContainerStorage?.GetContainer<IConnectionPoint>()?.GetValue(i.Id);

                                // An already configured connection point clears the current item
                                // and the setup and ends the whole handler, so the later items and
                                // the import messages are skipped.
                                if (item.IsConfigured == true)
                                {
                                    CurrentItem = null;
                                    Data = null;
                                    RaisePropertyChanged(nameof(Data));
                                    return;
                                }
                                CurrentItem = item;
								if(DataCon == null)
								{
									IDEAOpenFormatModelGenerator IdeaGenConn = new IDEAOpenFormatModelGenerator(null);
									
									// The connection wizard receives the store, error handler and
									// dialog service; the member wizard only receives the project
									// and the store.
									DataCon = new BIMWizardVMConnection(fp, store, errorHandler, dialogService)
									{
										OpenMessages = new OpenMessages()
									};
									DataCon.OnFinish += Control_OnFinish;
								}

                                Data = DataCon;
								
								// This runs on every change, so a reused wizard is pointed at the
								// newly built project and item.
								Data.SetSelectedNode(fp, item.Id);
							}
                            else if (typeof(ISubStructure).IsAssignableFrom(i.Type))
                            {
                                var item = fp.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ISubStructure>().GetValue(i.Id);

                                CurrentItem = item;

								if(DataSmem == null)
								{
									IDEAOpenFormatModelGenerator IdeaGenSMem = new IDEAOpenFormatModelGenerator(null);
									
									DataSmem = new BIMWizardVMSMember(fp, store)
									{
										OpenMessages = new OpenMessages()
									};
									DataSmem.OnFinish += Control_OnFinish;
								}

                                
                                Data = DataSmem;

								DataSmem.SetSubStructureVM(fp, item);

							
								if (System.Environment.UserName == "Sample Tester")
								{
									BIMWizardVMSMember.Test_IdeaProjectSMember(item);
								}

							}
                        }

                        if(Data != null)
                        {
                            // The messages go into the OpenMessages object created with the
                            // wizard, so they collect there across store changes.
                            Data.OpenMessages.Messages.AddRange(state.ImportMessages);
                        }                        
                        // This is raised even when Data keeps the same reference, so bindings
                        // re-read the wizard's new content.
                        RaisePropertyChanged(nameof(Data));
                    }
                    catch (Exception ex)
                    {
                        // Exceptions thrown while handling a state are reported and swallowed, so
                        // the subscription stays active.
                        errorHandler.HandleError(ideaLogger, ex, "SubsribeStoreChangesInternal : failed", argumentsForFormat: null, new ErrorHandlingParameters
                        {
                            DialogTitle = Resources.CommonDictionary_Error
                        });
                    }

                },
                exception =>
                {
                    // This path handles an error signalled by the observable itself, after which
                    // no more states arrive.
                    errorHandler.HandleError(ideaLogger, exception, "SubsribeStoreChangesInternal : error", argumentsForFormat: null, new ErrorHandlingParameters
                    {
                        DialogTitle = Resources.CommonDictionary_Error
                    });
                });
        }

        /// <summary>
        /// Runs when either wizard finishes and commits the wizard's storage back to the store.
        /// </summary>
        private void Control_OnFinish(object sender, EventArgs e)
        {
            try
            {
                var state = store.GetState();
                bool reselectItem = false;
                // Only connection points are deleted. The reselect flag becomes true only if at
                // least one of them is still found in the store's storage.
                foreach (var i in state.SelectedItems)
                {
                    if (typeof(IConnectionPoint).IsAssignableFrom(i.Type))
                    {
                        var module = moduleService.GetModule("Connections") as IConnectionModule;

                        if (state.Storage.GetContainer<IConnectionPoint>().TryGetValue(i.Id, out var item))
                        {
                            module.DeleteItem(item);
                            reselectItem = true;
                        }
                    }
                }

                // The new storage comes from Data's project, which holds the storage the wizard
                // worked on. Data must be set, which holds while a wizard is raising this event.
                SetImmutableStorageAction setStorageAction = new SetImmutableStorageAction(Data.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage);
                ImmutableList<SelectedItem> itemList = state.SelectedItems.Select(i =>
                {
                    return new SelectedItem(i.Id, i.Type, i.Name);
                })
                .ToImmutableList();

                // The storage is set before saving, so the save sees the wizard's result. The
                // reselect then uses that same storage.
                store.Dispatch(ActionSequence.First(setStorageAction)
                    .Then(new SaveProjectAction(projectService,
                                               state.Project))
                    .ThenIf(() => reselectItem, () => new SelectItemsAction(itemList, bimService, setStorageAction.Storage, readonlyEnabled: state.IsReadOnly))); 
            }
            catch (Exception ex)
            {
                // Failures are only logged as warnings and no error dialog is shown, unlike
                // failures in the subscription.
                ideaLogger.LogWarning("Control_OnFinish : failed", ex);
            }
        }
    }
}
