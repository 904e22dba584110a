/*
 * Applies a batch of design member updates given as key/value pairs, storing each value into the
 * storage's IDesignMember container under its key. Each pair gets its own closure, and that
 * closure's diff delegate is passed to the change logger before the store. The closures share one
 * state object holding the design members dictionary read before the loop. Each diff therefore
 * compares the new value with the value that was held under the same key beforehand.
 */
using CI.DataModel;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;

namespace MemberStoreReducers
{
	internal class UpdateDesignMembersReducer : IActionApplier
	{
		public UpdateDesignMembersReducer()
		{

		}

		public void Apply(Redux.IAction action, object context, ChangeLogger changelog)
		{
			DesignMembersState state = new DesignMembersState();
			ContainerStorageImmutable containerStorage = context as ContainerStorageImmutable;
			state.Members = SingletonHolder032.GetDesignMembers(containerStorage);
			IContainer<CI.Common.CheckMember.IDesignMember> container = containerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>();

			System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, CI.Common.CheckMember.IDesignMember>> enumerator = Jicama.GetEnumerator(SingletonHolder131.GetMembers(action as UpdateDesignMembersAction));
			try
			{
				while (InstanceHolder58.MoveNext(enumerator))
				{
					UpdateDesignMembersReducer.DesignMemberDiffClosure closure = new UpdateDesignMembersReducer.DesignMemberDiffClosure();
					closure.State = state;
					closure.Member = Thistle.GetCurrent(enumerator);
					Sentinel83.LogChange(changelog, new Func<ObjectDiff>(closure.ComputeDifference));
					// Unlike the other reducers, this one passes the pair's key as the store
					// argument rather than a value derived from the member itself.
					InstanceHolder20.Store(container, SingletonHolder017.GetValue(ref closure.Member), SingletonHolder041.GetKey(ref closure.Member));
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

		private sealed class DesignMembersState
		{
			public System.Collections.Immutable.ImmutableDictionary<int, CI.Common.CheckMember.IDesignMember> Members;

			public DesignMembersState()
			{
			}
		}

		private sealed class DesignMemberDiffClosure
		{
			/// <summary>
			/// KeyValuePair is a struct, so it is kept as a field and passed by ref to the helpers
			/// that read its key and value.
			/// </summary>
			public System.Collections.Generic.KeyValuePair<int, CI.Common.CheckMember.IDesignMember> Member;

			public UpdateDesignMembersReducer.DesignMembersState State;

			public DesignMemberDiffClosure()
			{
			}

			internal ObjectDiff ComputeDifference()
			{
				return ObjectDiffTools.GetDifferences<CI.Common.CheckMember.IDesignMember>(SharedHolder134.GetItem(State.Members, SingletonHolder041.GetKey(ref Member)), SingletonHolder017.GetValue(ref Member));
			}
		}
	}
}
