/*
 * These methods carry out commands on the project item list: they open the selected item in a
 * module, select items by type or by a string, synchronize the model, and regenerate design
 * members. Most commands first confirm their modules through ModuleCheck.AreModulesAvailable, then
 * read a snapshot from age.store.GetState() and send their changes back as actions dispatched to
 * the same store. The Can methods gate the commands with flags and selection counts and change
 * nothing. Exceptions are passed to age.errorHandler.HandleError instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using ValroTra;
using PrideZa.AppAutomation;
using PrideZa.AppErrorHandler;
using PrideZa.Plugin;
using PrideZa.Store.Actions;
using PrideZa.Store.States;

namespace PrideZa.ViewModels
{
	public partial class ModelEntitiesViewModel : ReduxViewModelBase<State>
	{
		private sealed partial class cn
		{
			internal void OpenSelectedItem()
			{
				try
				{
					State state = age.store.GetState();
					// Only the first selected item is considered; if it is not a ProjectItem, the
					// method logs and returns without opening anything.
					ProjectItem projectItem = age.afq.SelectedItems.FirstOrDefault() as ProjectItem;
					if (projectItem == null)
					{
						ideaLogger.Info(ClientDesigner.RebuildBookmark(52899), null);
						return;
					}

					IConnectionPoint connectionPoint = projectItem.ModelItem as IConnectionPoint;
					// The connection branch checks for the connection module, and the substructure
					// branch below checks for the member module; each opens the service it checks.
					if (connectionPoint != null && ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService }))
					{
						// When CanBeOpened is false, control falls through to the substructure and
						// wall checks; if none of them match, the method ends without a message.
						if (connectionPoint.CanBeOpened())
						{
							UsageTracker.TrackEvent(ideaLogger, state, ClientDesigner.RebuildBookmark(52938), ClientDesigner.RebuildBookmark(52969), age.pluginHosting.ActivePluginName, 1);
							// The project is added first and the item second; this branch also
							// adds a trailing true, which the member and wall branches do not add.
							ModuleStartParam<IConnectionPoint> connectionParameters = new ModuleStartParam<IConnectionPoint>();
							connectionParameters.Add(state.Project);
							connectionParameters.Add(connectionPoint);
							connectionParameters.Add(true);
							IModuleStartParam<IConnectionPoint> parameters = connectionParameters;
							connControlService.Open(parameters);
							ideaLogger.Info(connectionPoint.Name + ClientDesigner.RebuildBookmark(53000) + connControlService.Name + ClientDesigner.RebuildBookmark(53013), null);
							return;
						}
					}

					ISubStructure subStructure = projectItem.ModelItem as ISubStructure;
					if (subStructure != null && ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { memberControlService }))
					{
						if (subStructure.CanBeOpened())
						{
							UsageTracker.TrackEvent(ideaLogger, state, ClientDesigner.RebuildBookmark(53036), ClientDesigner.RebuildBookmark(53059), age.pluginHosting.ActivePluginName, 1);
							// Any unsaved changes are saved through a dispatched action before the
							// member module is opened.
							if (age.projectService.HasUnsavedChanges)
							{
								age.store.Dispatch(age.projectService.CreateSaveAction(state.Project));
							}
							ModuleStartParam<ISubStructure> memberParameters = new ModuleStartParam<ISubStructure>();
							memberParameters.Add(state.Project);
							memberParameters.Add(subStructure);
							IModuleStartParam<ISubStructure> parameters = memberParameters;
							memberControlService.Open(parameters);
							ideaLogger.Info(subStructure.Name + ClientDesigner.RebuildBookmark(53000) + memberControlService.Name + ClientDesigner.RebuildBookmark(53013), null);
							return;
						}
					}

					IConcreteWall concreteWall = projectItem.ModelItem as IConcreteWall;
					if (concreteWall != null)
					{
						// The wall branch needs both the connection and member modules, has no
						// CanBeOpened check, and opens the wall service with the same
						// project-then-item parameters.
						if (ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService, memberControlService }))
						{
							UsageTracker.TrackEvent(ideaLogger, state, ClientDesigner.RebuildBookmark(53036), ClientDesigner.RebuildBookmark(53059), age.pluginHosting.ActivePluginName, 1);
							if (age.projectService.HasUnsavedChanges)
							{
								age.store.Dispatch(age.projectService.CreateSaveAction(state.Project));
							}
							ModuleStartParam<IConcreteWall> wallParameters = new ModuleStartParam<IConcreteWall>();
							wallParameters.Add(state.Project);
							wallParameters.Add(concreteWall);
							IModuleStartParam<IConcreteWall> parameters = wallParameters;
							concreteWallControlService.Open(parameters);
						}
					}
				}
				catch (FileNotFoundException ex)
				{
					// A missing file gets its exception message passed as an error parameter,
					// while other exceptions are handled with no parameters.
					ErrorHandlingParameters errorParameters = new ErrorHandlingParameters();
					errorParameters.Parameters = new List<string> { ex.Message };
					age.errorHandler.HandleError(ideaLogger, ex, ClientDesigner.RebuildBookmark(53082), null, errorParameters);
				}
				catch (Exception ex)
				{
					age.errorHandler.HandleError(ideaLogger, ex, ClientDesigner.RebuildBookmark(53082), null, null);
				}
			}

			internal bool CanOpenSelectedItem()
			{
				// The command is enabled only when exactly one item is selected, so the
				// FirstOrDefault in OpenSelectedItem always reads that single item.
				return connectionAppModule && age.afq.IsModelLoaded && age.afq.SelectedItems.Count == 1;
			}

			internal void SelectItemsOfType(SelectedItemType? type)
			{
				if (!ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService, memberControlService }))
				{
					ideaLogger.Info(ClientDesigner.RebuildBookmark(53145), null);
					return;
				}
				// The projection is lazy, so GetProjectItems results are enumerated only when
				// SelectModelItems consumes them; the new set is built from the model items behind
				// the project items.
				IEnumerable<IModelItem> newSelectedItems = age.afq.GetProjectItems(type).Select(i => i.ModelItem);
				age.afq.SelectModelItems(newSelectedItems);
			}

			internal void SelectItems(string p)
			{
				if (!ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService, memberControlService }))
				{
					ideaLogger.Info(ClientDesigner.RebuildBookmark(53220), null);
					return;
				}
				IEnumerable<IModelItem> newSelectedItems = age.afq.GetModelItems(p);
				age.afq.SelectModelItems(newSelectedItems);
			}

			internal async void Synchronize(string p)
			{
				try
				{
					// The context object carries the state snapshot and the synchronize result so
					// they are available to the continuation predicates used in the final
					// dispatch.
					co context = new co();
					context.agt = this;
					if (!ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService, memberControlService }))
					{
						ideaLogger.Info(ClientDesigner.RebuildBookmark(60098), null);
						return;
					}
					// The module check returns before the progress dialog is initialised, so a
					// refused call leaves no dialog or message open.
					age.localApp.InitProgressDialog();
					age.localApp.SendMessageLocalised(MessageSeverity.Info, LocalisedMessage.SynchronizingModel, "");
					// Pumping pending dispatcher work here lets the posted message render before
					// the long-running save and synchronization begin.
					DispatcherHelper.DoEvents();
					context.state = age.store.GetState();
					if (age.projectService.HasUnsavedChanges)
					{
						age.localApp.SendMessageLocalised(MessageSeverity.Info, LocalisedMessage.SavingProject, "");
						age.store.Dispatch(age.projectService.CreateSaveAction(context.state.Project));
					}

					ImmutableList<SelectedItem> selectedItems = null;
					// In selection-only mode, a null selection in the state is logged as an error
					// and treated as empty, so the tracked count is zero.
					if (SyncParameter.IsSelectionOnly(p))
					{
						ideaLogger.Info(ClientDesigner.RebuildBookmark(60179), null);
						if (context.state.SelectedItems != null)
						{
							selectedItems = context.state.SelectedItems.Where(ca.acn.aed).ToImmutableList();
						}
						else
						{
							ideaLogger.Error(ClientDesigner.RebuildBookmark(60222), null);
							selectedItems = ImmutableList<SelectedItem>.Empty;
						}
						string description = SelectionDescription.Create(context.state.Model, selectedItems).ToString();
						UsageTracker.TrackEvent(ideaLogger, context.state, ClientDesigner.RebuildBookmark(60319) + description, ClientDesigner.RebuildBookmark(60344) + description, age.pluginHosting.ActivePluginName, selectedItems.Count);
					}
					else
					{
						// The full-model count treats a missing container as zero; for example, 3
						// connection points and a null substructure container give 3.
						UsageTracker.TrackEvent(ideaLogger, context.state, ClientDesigner.RebuildBookmark(60369), ClientDesigner.RebuildBookmark(60404), age.pluginHosting.ActivePluginName,
							(context.state.Model.ConnectionPoints?.Count ?? 0) + (context.state.Model.SubStructures?.Count ?? 0));
					}

					if (selectedItems != null)
					{
						// Only connection points and substructures are kept. If nothing is left,
						// for example when only two design members were selected, the list becomes
						// null, which is the same value the full-model path passes.
						selectedItems = selectedItems.Where(i => typeof(IConnectionPoint) == i.Type || typeof(ISubStructure) == i.Type).ToImmutableList();
						if (selectedItems.Count == 0)
						{
							selectedItems = null;
						}
					}

					SynchronizeAction synchronizeAction = await age.bimService.SynchronizeAsync(age.projectService, context.state.Project, selectedItems);
					context.synchronizeAction = synchronizeAction;
					// On success, a single chained action applies the result, conditionally adds
					// the ThenIf step, sets the tapered-member issues, and then saves the project,
					// in that order. If synchronization fails, nothing is dispatched.
					if (context.synchronizeAction.Succeeded)
					{
						IEnumerable<INonConformityIssue> issues = age.taperedMemberValidationService.Validate(context.synchronizeAction.Model.GetContainer<IDesignMember>());
						age.store.Dispatch(context.synchronizeAction.ToAction()
							.ThenIf(context.agu, context.agv)
							.Then(NonConformityActions.SetIssues(issues))
							.Then(age.projectService.CreateSaveAction(context.state.Project)));
					}
					// The message is cancelled on every path that reaches this point, including a
					// failed synchronization, but not when an exception is caught.
					age.localApp.CancelMessage();
				}
				catch (IdeaException ex)
				{
					age.errorHandler.HandleError(ideaLogger, ex, ClientDesigner.RebuildBookmark(60439), null, null);
					// IdeaException errors are also logged with their message. Every other
					// exception is handled with an empty parameter list.
					ideaLogger.Info(ClientDesigner.RebuildBookmark(60526) + ex.Message + ClientDesigner.RebuildBookmark(2683), null);
				}
				catch (Exception ex)
				{
					ErrorHandlingParameters errorParameters = new ErrorHandlingParameters();
					errorParameters.Parameters = new List<string>();
					age.errorHandler.HandleError(ideaLogger, ex, ClientDesigner.RebuildBookmark(60575), null, errorParameters);
				}
			}

			internal bool CanSynchronize(string p)
			{
				State state = age.store.GetState();
				// The connection app flag is checked before anything else. In selection-only mode
				// at least one item must be selected, and after that a loaded model still needs
				// IsModelImported to be true.
				if (!connectionAppModule)
				{
					return false;
				}
				if (SyncParameter.IsSelectionOnly(p))
				{
					if (age.afq.SelectedItems.Count == 0)
					{
						return false;
					}
				}
				if (age.afq.IsModelLoaded)
				{
					return state.IsModelImported;
				}
				return false;
			}

			internal void UpdateDesignMembers()
			{
				try
				{
					ct context = new ct();
					context.state = age.store.GetState();
					// Usage is tracked before the module check, so the event is recorded even when
					// the command then stops.
					UsageTracker.TrackEvent(ideaLogger, context.state, ClientDesigner.RebuildBookmark(53289), ClientDesigner.RebuildBookmark(42530), age.pluginHosting.ActivePluginName, 0);
					if (!ModuleCheck.AreModulesAvailable(age.afq.dialogService, new IModule[] { connControlService, memberControlService }))
					{
						ideaLogger.Info(ClientDesigner.RebuildBookmark(53302), null);
						return;
					}
					// Only the first selected item's type decides the outcome: if it is not an
					// IDesignMember, nothing happens.
					if (context.state.SelectedItems.Count > 0)
					{
						if (typeof(IDesignMember) == context.state.SelectedItems[0].Type)
						{
							IContainer<IDesignMember> designMembers = context.state.Model.GetContainer<IDesignMember>();
							// Design members matching the context.aha predicate are turned into
							// the list of model items passed to the update step.
							List<IModelItem> modelItems = age.afq.GetModelItemsToUpdate(age.store, designMembers.ToList().FindAll(context.aha));
							// A fresh SelectedItem reuses the first selection's id with the
							// IDesignMember type and an empty third argument.
							SelectedItem designMemberItem = new SelectedItem(context.state.SelectedItems[0].Id, typeof(IDesignMember), "");
							// Regeneration is chained before the structural update, so both run
							// through one dispatch and the items are updated after the member is
							// regenerated.
							age.store.Dispatch(ModelActions.RegenerateItem(designMemberItem, age.bimService, context.state.Model, context.state.Settings)
								.ToAction()
								.Then(age.structuralModelService.UpdateItems(context.state.Model, modelItems, true, context.state.Project.Settings)));
						}
					}
				}
				catch (Exception ex)
				{
					ErrorHandlingParameters errorParameters = new ErrorHandlingParameters();
					errorParameters.Parameters = new List<string>();
					age.errorHandler.HandleError(ideaLogger, ex, ClientDesigner.RebuildBookmark(53395), null, errorParameters);
				}
			}
		}
	}
}
