/*
 * Turns storage-level actions into ContainerStorageImmutable results. The constructor maps action
 * types to IActionApplier instances, and several types share one applier. Reduce handles set, save
 * and RCS updates directly, each returning a storage taken from the action. Otherwise it may first
 * take storage from a library refresh, then applies either each sub-action of an AggregatedAction
 * or the single action. Appliers write into a storage obtained once through
 * InstanceHolder030.Call, and that storage is returned.
 */
using System;
using System.Collections.Generic;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Reducers.Structure.ActionHandler;
using PrideZa.SMemberStore.States;
using Redux;

namespace MemberStoreReducers
{
	internal class StorageReducer
	{
		/// <summary>
		/// Keys are action types; an action whose type is not registered here leaves the storage
		/// unchanged.
		/// </summary>
		private readonly Dictionary<Type, IActionApplier> actionAppliers;

		public StorageReducer()
		{
			Dictionary<Type, IActionApplier> dictionary = new Dictionary<Type, IActionApplier>();
			// The two material-add actions get separate MaterialsAddReducer objects, while most
			// later groups share one Instance.
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddMaterialsAction).TypeHandle), new MaterialsAddReducer());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddReinforcementMaterialsAction).TypeHandle), new MaterialsAddReducer());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateDesignMemberInSubstructureAction).TypeHandle), new SubstructureMembersReducer());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateMaterialAction).TypeHandle), new MaterialUpdateReducer());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateMasterOfConnectionPointsAction).TypeHandle), new UpdateConnectionPoints());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateMembers1DAction).TypeHandle), new Member1DReducer());
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateLoadCaseAction).TypeHandle), LoadCaseReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateLoadCaseGroupAction).TypeHandle), LoadCaseReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateFireExposureAction).TypeHandle), FireExposureReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddLoadOnLineAction).TypeHandle), LoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(CopyLoadOnLineAction).TypeHandle), LoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(DeleteLoadOnLineAction).TypeHandle), LoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateLoadOnLineAction).TypeHandle), LoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddPointLoadOnLineAction).TypeHandle), PointLoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(CopyPointLoadOnLineAction).TypeHandle), PointLoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(DeletePointLoadOnLineAction).TypeHandle), PointLoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdatePointLoadOnLineAction).TypeHandle), PointLoadOnLineReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddMemberDataAction).TypeHandle), MemberDataReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateMemberDataAction).TypeHandle), MemberDataReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateReinforcedDesignMemberAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateRebarSingleGroupAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateRebarStirrupGroupAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddRebarPatternBaseAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateRebarPatternBaseAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(DeleteRebarPatternBaseAction).TypeHandle), ReinforcedDesignMemberReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddMemberOperationAction).TypeHandle), MemberOperationsReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(DeleteMemberOperationAction).TypeHandle), MemberOperationsReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateMemberOperationAction).TypeHandle), MemberOperationsReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdatePointSupportsNodeAction).TypeHandle), PointSupportReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(AddImperfectionAction).TypeHandle), ImperfectionReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(CopyImperfectionAction).TypeHandle), ImperfectionReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(DeleteImperfectionAction).TypeHandle), ImperfectionReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(UpdateImperfectionAction).TypeHandle), ImperfectionReducer.Instance);
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(SetLbaResultsAction).TypeHandle), ImperfectionReducer.Instance);
			// This entry is why InputModelReducer skips its library reload check for
			// ReloadLibItemsAction.
			Marker127.Invoke(dictionary, InstanceHolder103.Call(typeof(ReloadLibItemsAction).TypeHandle), LibraryReloadReducer.Instance);
			this.actionAppliers = dictionary;
		}

		/// <summary>
		/// The first three cases return early and never reach the applier table.
		/// </summary>
		internal ContainerStorageImmutable Reduce(ContainerStorageImmutable storage, IAction action, ChangeLogger logger)
		{
			SetStorageAction setStorageAction;
			if ((setStorageAction = (action as SetStorageAction)) != null)
			{
				// The action's own logger is merged into the caller's logger only when it is
				// non-null and SingletonHolder079.Call on it is above zero; a null logger or a
				// value of 0 merges nothing.
				ChangeLogger logger2 = SharedHolder063.Invoke(setStorageAction);
				bool flag;
				if (logger2 == null)
				{
					flag = false;
				}
				else
				{
					flag = SingletonHolder079.Call(logger2) > 0;
				}
				if (flag)
				{
					InstanceHolder88.Invoke(logger, SharedHolder063.Invoke(setStorageAction));
				}
				return SingletonHolder085.Invoke(setStorageAction);
			}
			SaveProjectAction saveProjectAction;
			if ((saveProjectAction = (action as SaveProjectAction)) != null)
			{
				// The action supplies the storage, and the current one is ignored.
				return Wasabi.Invoke(saveProjectAction);
			}
			UpdateStorageFromRcsAction updateStorageFromRcsAction;
			if ((updateStorageFromRcsAction = (action as UpdateStorageFromRcsAction)) != null)
			{
				// An action carrying no storage keeps the current one.
				if (SharedHolder020.Invoke(updateStorageFromRcsAction) != null)
				{
					return SharedHolder020.Invoke(updateStorageFromRcsAction);
				}
				return storage;
			}
			else
			{
				RefreshDataFromLibraryRepositoryAction refreshDataFromLibraryRepositoryAction;
				if ((refreshDataFromLibraryRepositoryAction = (action as RefreshDataFromLibraryRepositoryAction)) != null)
				{
					// The storage is replaced but not returned yet, so the aggregated or single
					// dispatch below still runs on the refreshed storage.
					storage = Marker122.Invoke(refreshDataFromLibraryRepositoryAction);
				}
				AggregatedAction aggregatedAction;
				if ((aggregatedAction = (action as AggregatedAction)) != null)
				{
					// The working storage stays null until the first sub-action with a registered
					// applier. For example, [UpdateMaterialAction, an unregistered action,
					// UpdateLoadCaseAction] gives one working storage, two applier calls in order,
					// and one skipped entry.
					ContainerStorageImmutable containerStorageImmutable = null;
					int num = 0;
					// The sub-action count is read again on each pass. AggregatedAction itself is
					// not in the table, so nested aggregates are skipped.
					while (num < SingletonHolder1122.Invoke(aggregatedAction))
					{
						IAction action2 = SingletonHolder1322.Invoke(aggregatedAction, num);
						IActionApplier actionApplier = null;
						if (InstanceHolder45.Invoke(this.actionAppliers, InstanceHolder47.Invoke(action2), ref actionApplier))
						{
							if (containerStorageImmutable == null)
							{
								containerStorageImmutable = InstanceHolder030.Call(storage);
							}
							Sentinel108.Invoke(actionApplier, action2, containerStorageImmutable, logger);
						}
						num++;
					}
					// If no sub-action matched, the incoming storage instance is returned
					// unchanged.
					if (containerStorageImmutable != null)
					{
						storage = containerStorageImmutable;
					}
				}
				else
				{
					IActionApplier actionApplier2 = null;
					// A null action is looked up with a null key instead of going through
					// InstanceHolder47.
					bool flag2 = InstanceHolder45.Invoke(this.actionAppliers, (action != null) ? InstanceHolder47.Call(action) : null, ref actionApplier2);
					if (flag2)
					{
						// The applier writes into the storage from InstanceHolder030.Call, so its
						// changes reach the returned value.
						storage = InstanceHolder030.Call(storage);
						Sentinel108.Invoke(actionApplier2, action, storage, logger);
					}
				}
				// Refreshed, applied or untouched, this is the storage the caller compares with
				// its previous one.
				return storage;
			}
		}
	}
}
