using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.SMemberModel;
using CI.DataModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using CI.Common.Store.Actions;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Delete rebar stirrup group.
	/// </summary>
	public class DeleteRebarStirrupGroupAction : SetStorageAction, IReinforcementAction
	{
		/// <summary>
		/// Delete rebar stirrup group.
		/// </summary>
		/// <param name="currentStorage"></param>
		/// <param name="rebarStirrupGroup"></param>
		/// <param name="designMemberId"></param>
		public DeleteRebarStirrupGroupAction(ContainerStorageImmutable currentStorage,
											 IRebarStirrupGroup rebarStirrupGroup,
											 int designMemberId)
		{
			Storage = new ContainerStorageImmutable(currentStorage); // unlock now to allow change object, will be locked again before sending it to store!
			ChangeLogger = new ChangeLogger();

			IContainer<IReinforcedDesignMember> ms = Storage.GetContainer<IReinforcedDesignMember>();
			ms.TryGetValue(designMemberId, out IReinforcedDesignMember originalRDesignMember);
			// The member is shallow-copied before changes so the original held by the previous
			// storage stays as it was.
			IReinforcedDesignMember rdesignMember = ModelItemHelper.CreateShallowCopy<IReinforcedDesignMember>(originalRDesignMember);

			rdesignMember.RemoveStirrupGroup(rebarStirrupGroup.Id);

			ChangeLogger.Add(new ObjectDiff(rdesignMember.Id, rdesignMember.Id, (int)StructModelNotificationId.AddReinforcedSectionAction));

			// delete the group in reinforced profile
			int stirruGroupId = rebarStirrupGroup.DesignMemberSection.ReinforcedSection.Oid;
			// The profile is matched by the group's own section Oid; a null result here would make
			// the cast below throw.
			var profile = rdesignMember.DesignMemberReinforcedSectionsBaseCount.FirstOrDefault(c => c.ReinforcedSection.Oid == stirruGroupId);

			IReinforcedSection reinfSection = profile.ReinforcedSection as IReinforcedSection;

			// get all stirrups
			var stirrups = reinfSection.StirrupLayout.OneStirrups;
			var fabSource = rebarStirrupGroup.Source;

			foreach (var stirrup in stirrups)
			{
				if (stirrup.Oid == fabSource.GroupId)
				{
					// Removing while iterating is only valid because the loop breaks at once;
					// without the break the next step would throw on the changed collection.
					stirrups.Remove(stirrup);
					break;
				}
			}

			// if no stirrup remained than delete the profile
			if (stirrups.Count() == 0)
			{
				if (reinfSection.BarsLayout.StravaLayouts.Count() == 0)
				{
					rdesignMember.RemoveDesignMemberReinforcedSection(profile);

					var oldReinfSections = Storage.GetContainer<IReinforcedSection>();
					if (oldReinfSections != null && oldReinfSections.Count() > 0)
					{
						// Removal from the reinforced section container is skipped when the
						// container is missing or empty.
						oldReinfSections.Remove(reinfSection.Oid);
					}
				}
			}

			// The copy replaces the member under the same Oid, so later readers of this storage
			// see the edited member.
			ms.SmartReplace(rdesignMember, rdesignMember.Id);
		}
	}
}
