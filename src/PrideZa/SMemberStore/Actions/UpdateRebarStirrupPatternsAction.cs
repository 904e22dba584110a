using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Factories;
using GALVENO.Services.Concrete.ReinforcedSection.Params;
using CI.DataModel;
using GALVENO.Services.BasketApiTypes;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Update rebar patterns.
	/// </summary>
	public class UpdateRebarStirrupPatternsAction : SetStorageAction
	{
		/// <summary>
		/// Update rebar patterns.
		/// </summary>
		/// <param name="storage"></param>
		/// <param name="patterns"></param>
		/// <param name="distances"></param>
		/// <param name="rebarStirrupGroupId"></param>
		/// <param name="designMemberId"></param>
		public UpdateRebarStirrupPatternsAction(ContainerStorageImmutable storage, IList<IRebarStirrupPattern> patterns,
			string distances, int rebarStirrupGroupId, int designMemberId)
		{
			Storage = new ContainerStorageImmutable(storage);

			// update patterns definition only in DesignMember level, because reinforced sections uses the same IRebarStirrupGroup to define ther own geometry

			// beam DesignMember
			IContainer<IReinforcedDesignMember> designMemberContainer = Storage.GetContainer<IReinforcedDesignMember>();
			designMemberContainer.TryGetValue(designMemberId, out IReinforcedDesignMember rdMember);

			IReinforcedDesignMember rdesignMember = null;
			rdesignMember = rdMember.GetEditableClone() as IReinforcedDesignMember;

			// An unknown group id leaves the member unchanged, but the copy is still written back
			// below.
			if (rdesignMember.StirrupGroups.ContainsKey(rebarStirrupGroupId))
			{
				var rebarStirrupGroup = rdesignMember.StirrupGroups[rebarStirrupGroupId];

				if (rebarStirrupGroup != null)
				{
					//Update all rebarstrirrup
					RebarPoint.SetRebarBarDistances(rebarStirrupGroup, distances);

					// Set the changes - Direct Changes
					rebarStirrupGroup.Layout.PatternDefinition.SetDirectChanges();
					// update pattern
					rebarStirrupGroup.Layout.PatternDefinition.Patterns = patterns;
				}
			}

			// The copy is stored under its own Oid even when no group was found.
			designMemberContainer.SmartReplace(rdesignMember, rdesignMember.Id);
		}
	}
}
