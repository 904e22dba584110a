/*
 * Handles two UI events on the model entities view: a selection change, which is logged and
 * dispatched to the store through a selection factory, and a member merge. The merge reads the
 * selected design member, gathers the members it can merge with, and shows them in a dialog as a
 * chain of linked items. The user's choice is then checked against substructures and against
 * designed connections that would be lost. Only after that are new connection points created,
 * checked and saved, and a single combined action removes the absorbed points, installs the
 * changes and reselects the kept member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Services.Dialogs;
using PrideZa.Configurator.Views;
using PrideZa.Store.States;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using Redux;
using CI.DataModel;
using System.Windows;
using GALVENO.UI.Common.Mvvm;
using PrideZa.AppAutomation;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;
using System.Threading;
using Sentry;
using CI.Geometry3D;

namespace PrideZa.ViewModels
{
	public partial class ModelEntitiesViewModel : ReduxViewModelBase<State>
	{
		private async void OnSelectedItemsChanged(IEnumerable<IModelItem> items)
		{
			try
			{
				ideaLogger.LogUserAction(store.GetState(), "SelectionChangedV2", "SelectionChanged", pluginHosting.ActivePluginName, items.Count());

				SelectionProfiler.Start();
				// SynchronizationContext.Current is read here, on the calling thread, so the
				// factory gets that context's Post to marshal work back; ConfigureAwait(false)
				// lets the await continue off that context.
				var task = store.Dispatch(ControlSelectionFactoryV2.CreateSelectionFactory(items, _moduleService, _connHiddenCalcService, SynchronizationContext.Current.Post)).ConfigureAwait(false);
				await task;
			}
			catch (Exception e)
			{
				SentryId sentryId = ideaLogger.LogError("SelectionChanged could not be processed", e, null);
				// The error is logged and then rethrown, unlike MemberChanged, which hands errors
				// to the error handler.
				throw;
			}
		}

		private async void MemberChanged(IModule connControlService, IModule memberControlService)
		{
			try
			{
				var state = store.GetState();
				ideaLogger.LogUserAction(state, "Member1D", "MemberChanged", pluginHosting.ActivePluginName, 0);

				// Both modules must pass the license check; otherwise a warning is logged and the
				// model is left unchanged.
				if (!ModuleLicenseHelper.CheckModules(parentViewModel.dialogService, new IModule[] { connControlService, memberControlService }))
				{
					ideaLogger.LogWarning("MemberChanged: required modules are not available", null);
					return;
				}

				// Proceeds only when something is selected and the first selected item is a design
				// member; an empty selection returns at once.
				if (state.Selection.Selected.Count <= 0 || typeof(IDesignMember) != state.Selection.Selected[0].Type)
					return;

				var desingMembers = state.BimComponent.StructureOptions.GetContainer<IDesignMember>();
				IDesignMember member1D = desingMembers.ToList().Find(i => i.Id == state.Selection.Selected[0].Id);

				List<IDesignMember> dmsToProcess = MemberMergeHelper.GetMembersToMerge(member1D, desingMembers.ToList()).ToList();

				var mergeItems = new List<MergeItem>();

				foreach (var dm in dmsToProcess)
				{
					// Only the first underlying member is used; its local coordinate system at
					// parameter 0.0 gives the origin and X direction shown in the dialog.
					Member1D mem1D = dm.Members[0] as Member1D;
					IMatrix44 lcs = GeometryTools.GetLcs(mem1D, 0.0);
					// Only the selected member starts as main and enabled; the user enables the
					// others in the dialog.
					var newMergeItem = new MergeItem()
					{
						IsMain = dm.Id == state.Selection.Selected[0].Id,
						EnableMerge = dm.Id == state.Selection.Selected[0].Id,
						MemberName = dm.Name,
						MemberId = dm.Id,
						IsReversed = false,
						Origin = lcs.Origin,
						Direction = lcs.AxisX
					};
					mergeItems.Add(newMergeItem);
				}

				// A single item means there is no neighbour to merge with.
				if (mergeItems.Count <= 1)
					return;

				// Links neighbours into a chain; with three items the first has no PreviousItem
				// and the last has no NextItem.
				for (int i = 0; i < mergeItems.Count; i++)
				{
					var item = mergeItems[i];
					item.PreviousItem = (i > 0) ? mergeItems[i - 1] : null;
					item.NextItem = (i + 1 < mergeItems.Count) ? mergeItems[i + 1] : null;
				}

				//ShowMergeDialog
				var parameters = new DialogParameters();
				parameters.Add("MergeItems", mergeItems);

				var result = await parentViewModel.dialogService.ShowDialogAsync(nameof(MergeMemberView), parameters);
				//quit when result is not OK
				if (result.Result != ButtonResult.OK)
					return;

				CI.DataModel.IContainer<IConnectionPoint> checkContainer = state.Project.Document.Model.Structure.GetContainer<IConnectionPoint>();
				// Only the items the user left enabled are kept, in the order the dialog returns
				// them.
				mergeItems = result.Parameters.GetValue<List<MergeItem>>("MergeItems").FindAll(i => i.EnableMerge);

				var allSubstructures = state.BimComponent.StructureOptions.GetContainer<ISubStructure>().ToList();
				var mergedMembersIds = mergeItems.Select(x => x.MemberId).ToList();

				// A merge across different substructures is refused, and the message lists every
				// enabled member's name.
				if (!SubstructureHelper.CanMergeMembers(allSubstructures, mergedMembersIds))
				{
					parentViewModel.dialogService.ShowMessage(string.Concat(new string[]
					{
						Resources.MembersInDifferentSubstructures,
						"\n",
						string.Join(", ", mergeItems.Select(c => c.MemberName).ToArray()),
						"\n",
						Resources.MergeNotPossible
					}), null, null);
					return;
				}

				// The first enabled item is the member that is kept and reselected at the end.
				var selectedItem = new SelectedItem(mergeItems[0].MemberId, typeof(IDesignMember), "");

				// Points on the members that get absorbed, i.e. every merged member except the
				// kept one; these are deleted at the end.
				IEnumerable<IConnectionPoint> connections = ConnectionPointHelpers.GetConnectionPoints(dmsToProcess.FindAll(dm => dm.Id != mergeItems[0].MemberId && mergedMembersIds.Contains(dm.Id)), checkContainer)
					.Distinct();

				// Materialized once so that the warning, the delete action and the install action
				// all work from the same set.
				var connectionsCp = connections.ToList();

				string conNames = "";
				bool showDialog = false;
				connectionsCp.ForEach(i =>
				{
					if (i.HasDesignedConnection)
					{
						// Names build up with a trailing separator, for example "C1, C2, ".
						conNames = string.Concat(conNames, i.Name, ", ");
						showDialog = true;
					}
				});

				if (showDialog)
				{
					var confirmResult = await parentViewModel.dialogService.ShowMessageAsync(string.Format(Resources.ConnectionsWillBeRemoved, conNames), Resources.MergeMembersCaption, MessageBoxButton.OKCancel);
					if (confirmResult.Result != ButtonResult.OK)
						return;
				}

				// Connection points are created only after the user confirms the loss of designed
				// connections, so a cancel above leaves the model untouched.
				List<IConnectionPoint> createdCP = ConnectionPointFactory.CreateConnectionPointsFromPlugin(dmsToProcess, mergeItems, checkContainer).ToList();

				StructuralModelHelper.Refresh(state.Project.Document.Model);

				// Only points whose name starts with "Merged" are auto-checked and have their
				// check pane updated.
				List<IConnectionPoint> mergedCP = createdCP.Where(cp => cp.Name.StartsWith("Merged")).ToList();

				foreach (IConnectionPoint cp in mergedCP)
				{
					ConnectionPointCheckedHelper.AutoCheck(checkContainer, cp);
				}

				//save 
				XmlFileDataLoader.SaveCpChangesToXmls(parentViewModel, store, createdCP, mergeItems);

				foreach (IConnectionPoint cp in mergedCP)
				{
					DockingPaneLayoutHelper.UpdateCpChk(checkContainer, cp);
				}

				// The model is refreshed a second time after the save and the check-pane updates.
				StructuralModelHelper.Refresh(state.Project.Document.Model);

				IAction deleteAction = ConnectionPointActions.DeleteConnectionPoints(new List<GALVENO.StructModel.Structure.ConnectionPoint>(connectionsCp.Select(cp => ConnectionPointFactory.CreateConnectionPoint(cp))));
				IAction installActionMsg = InstallActionFactory.CreateInstallActionMessage(structuralModelService, state.BimComponent.StructureOptions, connectionsCp, true, state.Project.Settings);
				IAction selectAction = SelectControlFactory.CreateSelection(selectedItem, bimService, state.BimComponent.StructureOptions, state.Selection.CalParameters);

				// Nesting runs delete and install first and selection last, all in one dispatch.
				IAction action = MultiActions.CreateMultiAction(MultiActions.CreateMultiAction(deleteAction, installActionMsg), selectAction);

				this.store.Dispatch(action);
			}
			catch (Exception e)
			{
				// Merge errors are reported with a merge-specific caption and are not rethrown.
				var errorParameters = new ErrorHandlingParameters();
				errorParameters.Caption = Resources.MergeMembersErrorCaption;
				errorHandler.HandleError(ideaLogger, e, "MemberChanged could not be processed", null, errorParameters);
			}
		}
	}
}
