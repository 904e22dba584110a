/*
 * Applies an update of a single design member within a substructure. It logs a diff of the updated
 * object against the storage's existing members and stores the object into the
 * IDesignMemberInSubStructure container. It then notifies the substructure service obtained from
 * the action, passing a one-element list built from the updated object.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;
using System.Collections.Generic;
using Tuple = System.Tuple<PrideZa.SMemberModel.ContainerStorageImmutable, PrideZa.SMemberStore.States.ChangeLogger>;

namespace MemberStoreReducers
{
	internal sealed class SubstructureMembersReducer : IActionApplier
	{
		public SubstructureMembersReducer()
		{

		}
		public void Apply(Redux.IAction action, object context, ChangeLogger changelog)
		{
			SubstructureMembersState state = new SubstructureMembersState();
			// The members and the container are read before the action is applied, so the diff
			// delegate compares against the members as they stood before the store.
			ContainerStorageImmutable containerStorage = context as ContainerStorageImmutable;
			state.Members = SharedHolder019.GetMembers(containerStorage);
			IContainer<IDesignMemberInSubStructure> container = containerStorage.GetContainer<IDesignMemberInSubStructure>();

			state.Action = action as UpdateDesignMemberInSubstructureAction;
			Sentinel83.LogChange(changelog, new Func<ObjectDiff>(state.ComputeDifference));
			Marker109.Store(container, Marker005.GetUpdatedObject(state.Action), SingletonHolder0042.IsNewItem(Marker005.GetUpdatedObject(state.Action)));
			ISubStructureService service = SingletonHolder009.GetService(state.Action);

			// The list holds only the value that SingletonHolder0042.IsNewItem takes from the
			// updated object, so the service hears about this one item, and only after it has been
			// stored.
			List<int> list = InstanceHolder113.CreateList();
			Umbra.Add(list, SingletonHolder0042.IsNewItem(Marker005.GetUpdatedObject(state.Action)));
			SharedHolder047.NotifyChanged(service, list, containerStorage, true);
		}

		private sealed class SubstructureMembersState
		{
			public System.Collections.Immutable.ImmutableDictionary<int, GALVENO.StructModel.Structure.IDesignMemberInSubStructure> Members;
			public UpdateDesignMemberInSubstructureAction Action;
			public SubstructureMembersState()
			{
			}
			internal ObjectDiff ComputeDifference()
			{
				return ObjectDiffTools.GetDifferences<IDesignMemberInSubStructure>(SingletonHolder0082.GetItem(Members, SingletonHolder0042.IsNewItem(Marker005.GetUpdatedObject(Action))), Marker005.GetUpdatedObject(Action));
			}
		}
	}
}
