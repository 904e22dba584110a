/*
 * Nested helper classes of ModelEntitiesViewModel hold captured state and the handler bodies
 * behind its commands and callbacks. cf.afi runs after a dialog closes. On a Yes result it picks
 * the entry to select next and builds delete actions for substructures, connections and concrete
 * walls, each built from the result of the one before. It then hands them to the store as one
 * combined call and lists any connections it kept. cl holds the view model's services, and its
 * methods are execute and can-execute bodies taking a selected type or a string parameter. cn adds
 * handlers that depend on the connection, member and detail modules and reaches the view model
 * through cl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.FireExposure;
using GALVENO.UI.Common.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using Sentry;
using PrideZa.AppAutomation;
using PrideZa.Plugin;
using PrideZa.Store.Actions;
using PrideZa.SMemberModel;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.SettingsStore.SharedSettingsFactory;
using StructuralModelTools.Services;
using PrideZa.AppErrorHandler.Interfaces;

namespace PrideZa.ViewModels
{
	public partial class ModelEntitiesViewModel : ReduxViewModelBase<State>
	{
		internal sealed partial class cf
		{
			/// <summary>
			/// Does nothing unless ValroTra.NodeManager maps the dialog result to ButtonResult.Yes.
			/// Other results leave the model unchanged.
			/// </summary>
			internal void afi(IDialogResult result)
			{
				if (ValroTra.NodeManager.RebuildBookmark(result) == ButtonResult.Yes)
				{
					try
					{
						// The cg instance is created first so it can later receive the
						// substructure container that IsInSubstructure checks against.
						cg cg = new cg();
						State settingsStore = ValroTra.PluginSite.RebuildBookmark(afh.store);
						ContainerStorageImmutable projectStorage = ValroTra.BookmarkSerializer.RebuildBookmark(settingsStore);
						string file = ValroTra.DatabaseLoader.RebuildBookmark(items);
						ValroTra.WindowSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, settingsStore, ValroTra.PaneInfo.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(52163), file), ValroTra.PaneInfo.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(52178), file), ValroTra.ControlService.RebuildBookmark(afh.pluginHosting), Enumerable.Count(items));
						SelectedItem newSelectedItem = SelectedItem.None;
						IModelItem nextItem = null;
						// Take(items, 2) counts at most two elements, so a single selection is
						// found without walking the whole sequence. For three items Take yields 2,
						// and the else-if chain below runs.
						if (System.Linq.Enumerable.Count(System.Linq.Enumerable.Take(items, 2)) == 1)
						{
							// For one item the next entry is searched relative to that item in the
							// container of its own type. Other types leave nextItem null.
							switch (Enumerable.First(items))
							{
								case IConnectionPoint cp:
									nextItem = ModelEntitiesViewModel.GetNextItem<IConnectionPoint>(projectStorage.GetContainer<IConnectionPoint>(), cp);
									break;
								case ISubStructure ss:
									nextItem = ModelEntitiesViewModel.GetNextItem<ISubStructure>(projectStorage.GetContainer<ISubStructure>(), ss);
									break;

								case IConcreteWall cw:
									nextItem = ModelEntitiesViewModel.GetNextItem<IConcreteWall>(projectStorage.GetContainer<IConcreteWall>(), cw);
									break;
							}
						}
						else if (Enumerable.Any(items, i => i is IConnectionPoint))
						{
							nextItem = ModelEntitiesViewModel.GetNextItem<IConnectionPoint>(projectStorage.GetContainer<IConnectionPoint>(), Enumerable.OfType<IConnectionPoint>(items));
						}
						else if (Enumerable.Any(items, i => i is ISubStructure))
						{
							nextItem = ModelEntitiesViewModel.GetNextItem<ISubStructure>(projectStorage.GetContainer<ISubStructure>(), Enumerable.OfType<ISubStructure>(items));
						}
						else if (Enumerable.Any(items, i => i is IConcreteWall))
						{
							nextItem = ModelEntitiesViewModel.GetNextItem<IConcreteWall>(projectStorage.GetContainer<IConcreteWall>(), Enumerable.OfType<IConcreteWall>(items));
						}
						// A null nextItem, for example from an unmatched single type, leads to
						// SelectedItem.None and not to an exception.
						newSelectedItem = nextItem != null ? ValroTra.ActivityCollection.RebuildBookmark(ValroTra.DockingPaneEventArgs.RebuildBookmark(nextItem), ValroTra.DatabaseEventArgs.RebuildBookmark(nextItem), ValroTra.ServerServiceStreamSite.RebuildBookmark(nextItem)) : SelectedItem.None;
						ISubStructure[] substructuresToDelete = Enumerable.ToArray(Enumerable.OfType<ISubStructure>(items));
						DeleteSubstructureAction deleteSubstructureAction = ValroTra.OptionsContextStreamSite.RebuildBookmark(afh.structuralModelService, projectStorage, substructuresToDelete);
						// The container comes from the substructure delete action's result, so
						// IsInSubstructure tests connections against the substructures that remain
						// after that deletion.
						cg.substructuresContainer = ValroTra.OutlineQueue.OpenLine(deleteSubstructureAction).GetContainer<ISubStructure>();
						IConnectionPoint[] connectionToDelete = Enumerable.ToArray(Enumerable.OfType<IConnectionPoint>(items));
						// Connections that still belong to a remaining substructure are set aside
						// and kept.
						IConnectionPoint[] orphanConnections = Enumerable.ToArray(Enumerable.Where(connectionToDelete, new Func<IConnectionPoint, bool>(cg.IsInSubstructure)));
						// Except has set semantics, so duplicates are dropped as well. With three
						// selected connections of which one sits in a remaining substructure, two
						// go on to deletion and one is reported.
						IEnumerable<IConnectionPoint> toDelete = Enumerable.Except(connectionToDelete, orphanConnections);
						// The connection action is built from the substructure action's result,
						// and the wall action from the connection action's result. This order lets
						// each step see the previous step's model.
						DeleteConnectionAction deleteConnectionAction = ValroTra.MenuQueueStreamSite.RebuildBookmark(afh.structuralModelService, ValroTra.OutlineQueue.OpenLine(deleteSubstructureAction), toDelete);
						IConcreteWall[] toDeleteWall = Enumerable.ToArray(Enumerable.OfType<IConcreteWall>(items));
						DeleteConcreteWallAction deleteConcreteWall = ValroTra.DockingPaneTokenStreamSite.RebuildBookmark(afh.structuralModelService, ValroTra.OutlineQueue.OpenLine(deleteConnectionAction), toDeleteWall);
						// The four AssistantSettings calls nest the substructure, connection and
						// wall actions, the selection update and the project-service call into one
						// argument for ValroTra.NodeStack with afh.store.
						ValroTra.NodeStack.RebuildBookmark(afh.store, ValroTra.AssistantSettings.RebuildBookmark(ValroTra.AssistantSettings.RebuildBookmark(ValroTra.AssistantSettings.RebuildBookmark(ValroTra.AssistantSettings.RebuildBookmark(ValroTra.MenuTable.RebuildBookmark(deleteSubstructureAction), deleteConnectionAction), deleteConcreteWall), ValroTra.MemoryTypeStreamSite.RebuildBookmark(newSelectedItem, afh.bimService, ValroTra.OutlineQueue.OpenLine(deleteConnectionAction), ValroTra.DiskContext.RebuildBookmark(settingsStore))), ValroTra.NetworkProvider.RebuildBookmark(afh.projectService, ValroTra.BookmarkConverter.RebuildBookmark(settingsStore))));
						// The message is shown only when at least one connection was kept. Its
						// text joins the names ValroTra.StoreTable gives for each kept connection.
						if (orphanConnections.Length != 0)
						{
							ValroTra.OutlineStack.RebuildBookmark(afh.dialogService, ValroTra.PcitureManager.RebuildBookmark(ValroTra.DialogSettingsStreamSite.RebuildBookmark(), ValroTra.ClientDesigner.RebuildBookmark(20183), ValroTra.ConfigEventArgs.RebuildBookmark(ValroTra.ClientDesigner.RebuildBookmark(39800), Enumerable.Select(orphanConnections, new Func<IConnectionPoint, string>(c => ValroTra.StoreTable.RebuildBookmark(c))))), null, null);
						}
					}
					catch (Exception exception)
					{
						// The failure is logged and then rethrown, so the caller still sees the
						// exception.
						ValroTra.LineSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52193), exception, null);
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Carries the container that afi fills, which IsInSubstructure reads.
		/// substructuresContainer must be set before the predicate runs.
		/// </summary>
		internal sealed class cg
		{
			public IContainer<ISubStructure> substructuresContainer;

			internal bool IsInSubstructure(IConnectionPoint c)
			{
				// Each call creates a fresh ch, so the connection being tested is not shared
				// between calls.
				ch ch = new ch();
				ch.c = c;
				return Enumerable.Any(this.substructuresContainer, new Func<ISubStructure, bool>(ch.ContainsConnection));
			}
		}

		/// <summary>
		/// Holds the connection under test and a lazily created comparison delegate that is reused
		/// across substructures for the same connection.
		/// </summary>
		internal sealed class ch
		{
			public IConnectionPoint c;
			public Func<IConnectionPoint, bool> sameConnection;
			internal bool ContainsConnection(ISubStructure s)
			{
				IList<IConnectionPoint> connectionPoints = ValroTra.EditorResolver.RebuildBookmark(ValroTra.MenuItemOptions.RebuildBookmark(s));
				// Connections are matched by comparing the value ValroTra.DockingPaneEventArgs
				// gives for each, not by reference.
				return Enumerable.Any(connectionPoints, this.sameConnection ?? (this.sameConnection = (cp => ValroTra.DockingPaneEventArgs.RebuildBookmark(cp) == ValroTra.DockingPaneEventArgs.RebuildBookmark(this.c))));
			}
		}

		/// <summary>
		/// Nullable type filter: with type null, lifted equality against a non-null groupType is
		/// false, so no group matches.
		/// </summary>
		internal sealed class ci
		{
			public SelectedItemType? type;
			internal bool afn(ProjectGroup g)
			{
				SelectedItemType groupType = ValroTra.DialogResolver.RebuildBookmark(g);
				return groupType == this.type;
			}
		}
		internal sealed class cj
		{
			/// <summary>
			/// The match needs two steps. The value ValroTra.ProjectSerializer gives for i must
			/// equal the one ValroTra.ClientToken gives for subItem, and only then is the
			/// ValroTra.DeploymentDictionary check made.
			/// </summary>
			public ProjectItem subItem;
			internal bool afo(SelectedItem i)
			{
				if (ValroTra.ProjectSerializer.RebuildBookmark(i) == ValroTra.ClientToken.OpenLine(this.subItem))
					return ValroTra.DeploymentDictionary.RebuildBookmark(ValroTra.ConditionInfo.RebuildBookmark(i), ValroTra.DatabaseEventArgs.RebuildBookmark(ValroTra.DomainType.RebuildBookmark(this.subItem)));
				return false;
			}
		}
		internal sealed class ck
		{
			/// <summary>
			/// Items are matched to currentItem by the value ValroTra.DockingPaneEventArgs yields,
			/// as ch does for connections.
			/// </summary>
			public IModelItem currentItem;
			internal bool afp(ProjectItem i)
			{
				return ValroTra.DockingPaneEventArgs.RebuildBookmark(ValroTra.DomainType.RebuildBookmark(i)) == ValroTra.DockingPaneEventArgs.RebuildBookmark(this.currentItem);
			}
		}

		/// <summary>
		/// Holds the view model (afq), its store and services. The command bodies below read these
		/// fields, so all of them must be assigned before any command runs.
		/// </summary>
		private sealed class cl
		{
			public ModelEntitiesViewModel afq;
			public ProjectItemCommands projectItemCommands;
			public IStore<State> store;
			public IBIMPluginClient<IApplicationBIM> pluginHosting;
			public IProjectService projectService;
			public IErrorHandler errorHandler;
			public IProgressMessaging localApp;
			public IBimService bimService;
			public ITaperedMemberValidationService taperedMemberValidationService;
			public ISharedSettingsFactory sharedSettingsFactory;
			public PrideZa.SettingsUI.IAppSettingsEditor settingsEditor;
			public IStructuralModelService structuralModelService;
			internal void afr(State s)
			{
				ValroTra.DriveToken.RebuildBookmark(this.afq, ValroTra.ClientDesigner.RebuildBookmark(52242));
				ValroTra.NetworkOptionsStreamSite.RebuildBookmark(projectItemCommands);
			}
			internal void afs(SelectedItemType? type)
			{
				// Takes the project items for the given type, maps each to its model item and
				// passes the sequence with afq to ValroTra.BuilderSiteStreamSite.
				IEnumerable<IModelItem> selectedItems = ValroTra.AspectToken.RebuildBookmark(afq, type).Select<ProjectItem, IModelItem>(new Func<ProjectItem, IModelItem>((ProjectItem i) => ValroTra.DomainType.RebuildBookmark(i)));
				ValroTra.BuilderSiteStreamSite.RebuildBookmark(this.afq, selectedItems);
			}
			internal void aft(string p)
			{
				// Same as afs, but the items come from the string parameter.
				IEnumerable<IModelItem> selectedItems = ValroTra.DeploymentOptionsStreamSite.RebuildBookmark(afq, p);
				ValroTra.BuilderSiteStreamSite.RebuildBookmark(this.afq, selectedItems);
			}
			/// <summary>
			/// The type parameter is ignored, and the result depends only on afq.
			/// </summary>
			internal bool afu(SelectedItemType? a)
			{
				return ValroTra.PaneResolverStreamSite.RebuildBookmark(afq);
			}
			internal bool afv(string p)
			{
				// A null parameter, or one that differs from the ValroTra.ClientDesigner(19340)
				// string ignoring case, makes the result depend on ValroTra.IconQueue of the
				// current selection being above zero.
				if (p == null || !ValroTra.MethodAttribute.OpenLine(p, ValroTra.ClientDesigner.RebuildBookmark(19340), StringComparison.OrdinalIgnoreCase))
					return ValroTra.IconQueue.OpenLine(ValroTra.OutlineHelper.OpenLine(this.afq)) > 0;
				return ValroTra.PaneResolverStreamSite.RebuildBookmark(this.afq);
			}
			internal bool afw(SelectedItemType? type)
			{
				// Yields false when ValroTra.PcitureDesignerStreamSite is true for afq. Otherwise
				// any item of the type passing ValroTra.ControlTokenStreamSite is enough.
				if (!ValroTra.PcitureDesignerStreamSite.RebuildBookmark(afq))
					return Enumerable.Any<ProjectItem>(ValroTra.AspectToken.RebuildBookmark(afq, type), pi => ValroTra.ControlTokenStreamSite.RebuildBookmark(pi));
				return false;
			}
			internal bool afx(string a)
			{
				// All three must hold: PaneResolverStreamSite true, a non-zero IconQueue count and
				// PcitureDesignerStreamSite false. The string parameter is ignored.
				if (ValroTra.PaneResolverStreamSite.RebuildBookmark(afq))
				{
					if (ValroTra.IconQueue.OpenLine(ValroTra.OutlineHelper.OpenLine(this.afq)) != 0)
						return !ValroTra.PcitureDesignerStreamSite.RebuildBookmark(afq);
				}
				return false;
			}
			internal void afy(SelectedItemType? type)
			{
				// Passes the items of the given type to ValroTra.ComponentService as a list of
				// objects.
				ValroTra.ComponentService.OpenLine(afq, Enumerable.ToList<object>(Enumerable.OfType<object>((ValroTra.AspectToken.RebuildBookmark(afq, type)))));
			}
			internal void afz()
			{
				try
				{
					State state = ValroTra.PluginSite.RebuildBookmark(store);

					// The count passed here is 0, whereas afi passes the number of selected items.
					ValroTra.WindowSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, state, ValroTra.ClientDesigner.RebuildBookmark(52253), ValroTra.ClientDesigner.RebuildBookmark(52270), ValroTra.ControlService.RebuildBookmark(this.pluginHosting), 0);
					// The multi-user flag is true only when the project's database mode equals
					// DatabaseModeType.MultiUser.
					bool multiuser = ValroTra.BuilderLoaderStreamSite.RebuildBookmark(ValroTra.FileInvoker.RebuildBookmark(state)) == DatabaseModeType.MultiUser;
					// Settings are built with the default unit system, the multi-user flag, a
					// fixed true flag and fire resistance class REI240.
					CI.ProjectData.IAppSettings settings = ValroTra.NetworkContextStreamSite.RebuildBookmark(sharedSettingsFactory, ValroTra.DialogContext.RebuildBookmark(ValroTra.BitmapTree.RebuildBookmark(ValroTra.ServerQueue.RebuildBookmark(ValroTra.BookmarkConverter.RebuildBookmark(state)))), default(CI.Units.EUnitSystem), multiuser, true, ValroTra.FileCollectionStreamSite.RebuildBookmark(ValroTra.EmulatorResolver.RebuildBookmark(ValroTra.AspectOptions.RebuildBookmark(ValroTra.BookmarkConverter.RebuildBookmark(state)))), FireResistanceClassType.REI240);
					ValroTra.StoreOptions.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52287), null);
					// The edited settings reach the store only when
					// ValroTra.ViewEventArgsStreamSite returns true. Both outcomes are logged.
					if (ValroTra.ViewEventArgsStreamSite.RebuildBookmark(settingsEditor, settings))
					{
						ValroTra.StoreOptions.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52358), null);
						ValroTra.NodeStack.RebuildBookmark(this.store, ValroTra.ProcessQueueStreamSite.RebuildBookmark(settings));
					}
					else
						ValroTra.StoreOptions.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52433), null);
				}
				catch (Exception exception)
				{
					// As in afi, the exception is logged and rethrown.
					SentryId sentryId = ValroTra.LineSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52516), exception, null);
					throw;
				}
			}

			internal bool aga()
			{
				// cr captures the state so its predicate agz can read it inside the filter below.
				cr cr = new cr();
				if (ValroTra.PcitureDesignerStreamSite.RebuildBookmark(this.afq))
				{
					return false;
				}
				cr.state = ValroTra.PluginSite.RebuildBookmark(this.store);
				// Goes on only when ValroTra.SymbolTable yields exactly 1 for the state. It then
				// requires the first entry to match IDesignMember through
				// ValroTra.DeploymentDictionary.
				if (ValroTra.SymbolTable.RebuildBookmark(ValroTra.RegistrySettings.OpenLine(cr.state)) == 1)
				{
					if (ValroTra.DeploymentDictionary.RebuildBookmark(ValroTra.DiskTable.RebuildBookmark(typeof(IDesignMember).TypeHandle), ValroTra.ConditionInfo.RebuildBookmark(ValroTra.ActivityLoader.RebuildBookmark(ValroTra.RegistrySettings.OpenLine(cr.state), 0))))
					{
						IContainer<IDesignMember> designMembers = ValroTra.BookmarkSerializer.RebuildBookmark(cr.state).GetContainer<IDesignMember>();
						// Filters the design members with cr.agz, passes the result and the full
						// list to ValroTra.EditorDictionaryStreamSite, and returns true only if
						// the final count exceeds 1.
						return ValroTra.CommandTokenStreamSite.RebuildBookmark(Enumerable.ToList(ValroTra.EditorDictionaryStreamSite.RebuildBookmark(ValroTra.MenuScopeStreamSite.RebuildBookmark(Enumerable.ToList(designMembers), new Predicate<IDesignMember>(cr.agz)), Enumerable.ToList(designMembers)))) > 1;
					}
				}
				return false;
			}

			/// <summary>
			/// The same checks as aga without the count: a lone entry that matches IDesignMember is
			/// enough.
			/// </summary>
			internal bool agb()
			{
				if (ValroTra.PcitureDesignerStreamSite.RebuildBookmark(afq))
				{
					return false;
				}
				State state = ValroTra.PluginSite.RebuildBookmark(this.store);
				if (ValroTra.SymbolTable.RebuildBookmark(ValroTra.RegistrySettings.OpenLine(state)) == 1)
				{
					return ValroTra.DeploymentDictionary.RebuildBookmark(ValroTra.DiskTable.RebuildBookmark(typeof(IDesignMember).TypeHandle), ValroTra.ConditionInfo.RebuildBookmark(ValroTra.ActivityLoader.RebuildBookmark(ValroTra.RegistrySettings.OpenLine(state), 0)));
				}
				return false;
			}
			internal void agc()
			{
				State state = ValroTra.PluginSite.RebuildBookmark(this.store);
				// FirstOrDefault with an as cast gives null for an empty selection or a
				// non-ProjectItem, and null is then passed on in place of a model item.
				ProjectItem projectItem = ValroTra.OutlineHelper.OpenLine(this.afq).FirstOrDefault() as ProjectItem;
				bool flag = ValroTra.ResourceScopeStreamSite.RebuildBookmark(this.afq, state, projectItem);
				ValroTra.NodeStack.RebuildBookmark(this.store, ValroTra.AddinConverterStreamSite.RebuildBookmark(structuralModelService, ValroTra.BookmarkSerializer.RebuildBookmark(state), (projectItem == null) ? null : ValroTra.DomainType.OpenLine(projectItem), true, ValroTra.AspectOptions.RebuildBookmark(ValroTra.BookmarkConverter.RebuildBookmark(state))));
			}

			internal bool agd()
			{
				// Like afx, but without the selection-count check.
				if (ValroTra.PaneResolverStreamSite.RebuildBookmark(this.afq))
				{
					return !ValroTra.PcitureDesignerStreamSite.RebuildBookmark(this.afq);
				}
				return false;
			}
		}
		private sealed partial class cn
		{
			public IConnectionModule connControlService;
			public IMemberModule memberControlService;
			public bool connectionAppModule;
			public IDetailModule concreteWallControlService;
			/// <summary>
			/// Reference to the cl instance through which these handlers reach the view model and
			/// its dialog service.
			/// </summary>
			public ModelEntitiesViewModel.cl age;
			internal void agf(object a, EventArgs __)
			{
				try
				{
					// Errors in this handler are logged and not rethrown, so a failing connection
					// module does not propagate out of the event.
					ValroTra.PageEditorStreamSite.RebuildBookmark(this.age.afq, ValroTra.AssemblyScopeStreamSite.RebuildBookmark(this.connControlService), SelectedItemType.Connection);
					ValroTra.NetworkSerializerStreamSite.RebuildBookmark(age.afq);
					ValroTra.PluginList.RebuildBookmark(ValroTra.SymbolEditor.RebuildBookmark(age.afq));
				}
				catch (Exception exception)
				{
					ValroTra.LineSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52601), exception, null);
				}
			}
			internal void agg(object a, EventArgs __)
			{
				try
				{
					// Same pattern for the member module. Exceptions are logged and swallowed.
					ValroTra.PageEditorStreamSite.RebuildBookmark(this.age.afq, ValroTra.NodeQueueStreamSite.RebuildBookmark(this.memberControlService), SelectedItemType.Member);
				}
				catch (Exception exception)
				{
					SentryId sentryId = ValroTra.LineSite.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52674), exception, null);
				}
			}
			internal bool agh(SelectedItemType? type)
			{
				// Yields false when connectionAppModule is false. The predicate delegate is cached
				// in ca.act on first use and reused afterwards.
				if (this.connectionAppModule)
					return Enumerable.Any(ValroTra.AspectToken.RebuildBookmark(age.afq, type), ModelEntitiesViewModel.ca.act ?? (ModelEntitiesViewModel.ca.act = new Func<ProjectItem, bool>(ModelEntitiesViewModel.ca.acn.ady)));
				return false;
			}
			internal bool agi(string p)
			{
				// items stays index-aligned with selected, because Select keeps order.
				ProjectItem[] selected = Enumerable.ToArray(Enumerable.OfType<ProjectItem>(ValroTra.OutlineHelper.OpenLine(age.afq)));
				ProjectItem[] projectItems = selected;
				IModelItem[] items = Enumerable.ToArray(Enumerable.Select(projectItems, new Func<ProjectItem, IModelItem>(i => ValroTra.DomainType.RebuildBookmark(i))));
				if (this.connectionAppModule)
				{
					// Only the first item's type is checked here. The remaining items are left to
					// the ValroTra.PackageStack call.
					if (ValroTra.PaneResolverStreamSite.RebuildBookmark(age.afq) && items.Length != 0 && items[0] is IConnectionPoint && ValroTra.PackageStack.RebuildBookmark(items))
					{
						return ValroTra.ReferenceHelperStreamSite.RebuildBookmark(selected);
					}
				}
				return false;
			}

			internal void agj(SelectedItemType? type)
			{
				// Both connection and member modules are passed to the check. If it fails, the
				// attempt is logged and nothing is passed on.
				if (!ValroTra.DatabaseOptionsStreamSite.RebuildBookmark(this.age.afq.dialogService, new IModule[] { this.connControlService, this.memberControlService }))
				{
					ValroTra.StoreOptions.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52751), null);
					return;
				}
				IEnumerable<IModelItem> selectedItems = ValroTra.AspectToken.RebuildBookmark(age.afq, type).Select<ProjectItem, IModelItem>(i => ValroTra.DomainType.RebuildBookmark(i));
				ValroTra.OutlineServiceStreamSite.RebuildBookmark(age.afq, selectedItems);
			}
			internal void agk(string p)
			{
				// Same guard as agj, for the string-parameter variant.
				if (!ValroTra.DatabaseOptionsStreamSite.RebuildBookmark(this.age.afq.dialogService, new IModule[] { this.connControlService, this.memberControlService }))
				{
					ValroTra.StoreOptions.RebuildBookmark(ModelEntitiesViewModel.ideaLogger, ValroTra.ClientDesigner.RebuildBookmark(52828), null);
					return;
				}
				IEnumerable<IModelItem> selectedItems = ValroTra.DeploymentOptionsStreamSite.RebuildBookmark(age.afq, p);
				ValroTra.OutlineServiceStreamSite.RebuildBookmark(age.afq, selectedItems);
			}
		}
	}
}
