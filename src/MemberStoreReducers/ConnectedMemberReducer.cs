/*
 * Applies an UpdateConnectedMembersAction to the storage's connected-member container, writing
 * each target under its key and queuing, for each one, a difference against the member held under
 * that key before the update.
 */
using CI.DataModel;
using CI.CSBL.Range;
using GALVENO.StructModel.Structure;
using Redux;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System.Collections.Immutable;

namespace MemberStoreReducers
{
	internal sealed class ConnectedMemberReducer : IActionApplier
	{
		public void Apply(IAction action, object context, ChangeLogger changelog)
		{
			ImmutableDictionary<int, IConnectedMember> previousMembers;
			IContainer<IConnectedMember> members;
			var storage = context as ContainerStorageImmutable;
			// Captured before the loop. Because it is an immutable dictionary, it keeps the
			// pre-update members, so the queued differences compare old against new.
			previousMembers = storage.ConnectedMembers;
			members = storage.GetContainer<IConnectedMember>();
			foreach ( var entry in (action as UpdateConnectedMembersAction).Targets)
			{
				changelog.Add(() => ObjectDiffTools.GetDifferences<IConnectedMember>(previousMembers[entry.Key], entry.Value));
				members.UpdateModelContainerFromCSBL(entry.Value, entry.Key);
			}
		}
	}
}
