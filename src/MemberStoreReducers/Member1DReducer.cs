/*
 * Applies a batch update of one-dimensional members to the storage's IMember1D container. Each
 * member from the action gets its own closure, and that closure's diff delegate is passed to the
 * change logger before the member is stored. All closures share one state object, which holds the
 * members dictionary read from the storage before the loop.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;

namespace MemberStoreReducers
{
	internal sealed class Member1DReducer : IActionApplier
	{
		public Member1DReducer()
		{

		}

		public void Apply(Redux.IAction action, object context, ChangeLogger changelog)
		{
			Member1DState state = new Member1DState();
			ContainerStorageImmutable containerStorage = context as ContainerStorageImmutable;
			// This dictionary is read before any store call and, being an ImmutableDictionary,
			// keeps those contents, so every diff compares against the members as they were before
			// the update.
			state.Members = SingletonHolder056.GetMembers1D(containerStorage);
			IContainer<IMember1D> container = containerStorage.GetContainer<IMember1D>();

			System.Collections.Generic.IEnumerator<IMember1D> enumerator = SingletonHolder0522.GetEnumerator(Hollow.GetMembers(action as UpdateMembers1DAction));
			try
			{
				while (InstanceHolder58.MoveNext(enumerator))
				{
					// A fresh closure per member keeps each delegate bound to its own member, even
					// if the logger runs it after the loop has moved on.
					Member1DReducer.Member1DItemClosure closure = new Member1DReducer.Member1DItemClosure();
					closure.State = state;
					closure.Member = InstanceHolder080.GetCurrent(enumerator);
					Sentinel83.LogChange(changelog, new Func<ObjectDiff>(closure.ComputeDifference));
					InstanceHolder41.Store(container, closure.Member, SingletonHolder0042.IsNewItem(closure.Member));
				}
			}
			finally
			{
				if (enumerator != null)
				{
					InstanceHolder54.DisposeEnumerator(enumerator);
				}
			}
		}
		private sealed class Member1DState
		{
			public System.Collections.Immutable.ImmutableDictionary<int, IMember1D> Members;

			public Member1DState()
			{
			}
		}

		private sealed class Member1DItemClosure
		{
			public IMember1D Member;

			public Member1DReducer.Member1DState State;

			public Member1DItemClosure()
			{
			}

			internal ObjectDiff ComputeDifference()
			{
				return ObjectDiffTools.GetDifferences<IMember1D>(SharedHolder127.GetItem(State.Members, SingletonHolder0042.IsNewItem(Member)), Member);
			}
		}
	}
}
