/*
 * Applies one of several reinforced-design-member actions to the member container in the storage.
 * The stored target member is looked up first, and the action's type then picks a branch. Every
 * branch except the full update edits a shallow copy of the stored member's rebar groups or
 * patterns and writes the copy back under its Id. A single change-log entry is queued at the end.
 */
using CI.DataModel;
using CI.CSBL.Range;
using GALVENO.StructModel.Structure;
using Redux;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System.Linq;

namespace MemberStoreReducers
{
	internal sealed class ReinforcedDesignMemberReducer : IActionApplier
	{
		private static ReinforcedDesignMemberReducer instance;

		private ReinforcedDesignMemberReducer()
		{
		}

		internal static ReinforcedDesignMemberReducer Instance { get { var current = instance; if (current == null) { instance = current = new ReinforcedDesignMemberReducer(); } return current; } }

		public void Apply(IAction action, object context, ChangeLogger changelog)
		{
			IContainer<IReinforcedDesignMember> members;
			IReinforcedDesignMember member;
			var storage = context as ContainerStorageImmutable;
			members = storage.GetContainer<IReinforcedDesignMember>();
			var target = (action as ReinforcedDesignMemberAction).Target;
			// Only the copying branches use the member found here. The full update takes its data
			// from the action instead.
			CSBLContainerExtensions.GetModelContainerFromCSBL(members, target, out member);
			IReinforcedDesignMember updatedMember = null;
			if ( action is UpdateReinforcedDesignMemberAction updateMemberAction)
			{
				updatedMember = ModelItemHelper.CreateShallowCopy<IReinforcedDesignMember>(updateMemberAction.ReinforcedDesignMemberData);
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			else if ( action is UpdateRebarSingleGroupAction singleGroupAction)
			{
				// The stored member is replaced by an edited copy rather than edited in place.
				// Single and stirrup group updates follow the same path, keyed by the group's own
				// Id.
				updatedMember = member.CreateShallowCopy() as IReinforcedDesignMember;
				updatedMember.UpdateRebarGroup(singleGroupAction.RebarGroup.Id, singleGroupAction.RebarGroup, true);
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			else if ( action is UpdateRebarStirrupGroupAction stirrupGroupAction)
			{
				updatedMember = member.CreateShallowCopy() as IReinforcedDesignMember;
				updatedMember.UpdateRebarGroup(stirrupGroupAction.RebarGroup.Id, stirrupGroupAction.RebarGroup, true);
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			else if ( action is AddRebarPatternBaseAction addPatternAction)
			{
				updatedMember = member.CreateShallowCopy() as IReinforcedDesignMember;
				// This takes the first group with the action's GroupId. It is null when no group
				// has that Id or when the group found is not an IRebarSingleGroup.
				var addGroup = updatedMember.RebarGroups.Values.FirstOrDefault<IRebarBaseGroup>(c => c.Id == addPatternAction.GroupId) as IRebarSingleGroup;
				// With no matching single group nothing is added, yet the copy is still written
				// back and logged. The update and delete branches below behave the same way.
				if (addGroup != null)
				{
					addGroup.AddPattern(addPatternAction.ModelItem as IRebarSingleGroupPattern);
				}
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			else if ( action is UpdateRebarPatternBaseAction updatePatternAction)
			{
				updatedMember = member.CreateShallowCopy() as IReinforcedDesignMember;
				var updateGroup = updatedMember.RebarGroups.Values.FirstOrDefault<IRebarBaseGroup>(c => c.Id == updatePatternAction.GroupId) as IRebarSingleGroup;
				if (updateGroup != null)
				{
					updateGroup.UpdatePattern(updatePatternAction.Target as IRebarSingleGroupPattern);
				}
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			else if ( action is DeleteRebarPatternBaseAction deletePatternAction)
			{
				updatedMember = member.CreateShallowCopy() as IReinforcedDesignMember;
				var deleteGroup = updatedMember.RebarGroups.Values.FirstOrDefault<IRebarBaseGroup>(c => c.Id == deletePatternAction.GroupId) as IRebarSingleGroup;
				if (deleteGroup != null)
				{
					deleteGroup.RemovePattern(deletePatternAction.Target as IRebarSingleGroupPattern);
				}
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(members, updatedMember, updatedMember.Id);
			}
			// The entry reads updatedMember's Id and Name when it is evaluated, and its label is
			// fetched from DiffLabelProvider by the numeric key 3127.
			changelog.Add(() => new ObjectDiff(updatedMember.Id, updatedMember.Name, DiffLabelProvider.GetString(3127)));
		}
	}
}
