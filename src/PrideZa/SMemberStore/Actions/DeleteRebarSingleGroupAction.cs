/*
 * Removes one single-bar rebar group from a reinforced design member inside a new storage snapshot
 * copied from the current one. The member is shallow-copied, the group is removed from the copy,
 * and the change is logged. The longitudinal layer linked to the group is then removed from the
 * group's reinforced section. If the section is left with no layers and no stirrups, it is dropped
 * from the member and from the section container. The edited copy then replaces the stored member.
 */
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class DeleteRebarSingleGroupAction : SetStorageAction, IReinforcementAction, IAction
	{
		public DeleteRebarSingleGroupAction(ContainerStorageImmutable currentStorage, IRebarSingleGroup rebarSingleGroup, int designMemberId)
		{
			Storage = new ContainerStorageImmutable(currentStorage);
			ChangeLogger = new ChangeLogger();
			IContainer<IReinforcedDesignMember> container = Storage.GetContainer<IReinforcedDesignMember>();

			var memberExists = container.TryGetValue(designMemberId, out IReinforcedDesignMember rdm);
			// The edits below are made on this copy; the stored member changes only at the final
			// SmartReplace.
			IReinforcedDesignMember reinforcedMember = ModelItemHelper.CreateShallowCopy(rdm);
			reinforcedMember.RemoveRebarGroup(rebarSingleGroup.Id);
			// The checksum is read here, after the group is removed but before the layer and
			// section edits below.
			ChangeLogger.Add(new ObjectDiff(reinforcedMember.Id,
				reinforcedMember.CheckSum, nameof(ChangeLogger.CrucialDifferences)));

			int dsId = rebarSingleGroup.DesignMemberReinforcedSection.ReinforcedSectionLink.Id;

			IDesignMemberReinforcedSectionBase section = reinforcedMember.DesignSections.FirstOrDefault(x => x.ReinforcedSectionLink.Id == dsId);
			var designMemberReinforcedSectionBase = section.ReinforcedSectionLink as IReinforcedSection;
			ICssLongReinfLayers layers = designMemberReinforcedSectionBase.LongitudinalReinfLayers;

			SingleGroupOrigin gr = rebarSingleGroup.GroupOrigin;
			int grId = gr.GroupId;
			// Only the first layer whose Id equals the origin's GroupId is removed. The loop
			// breaks at once so it does not keep walking the collection it just changed.
			foreach (var layer in layers.Layers)
			{
				var lyr = layer;
				if (lyr.Id == grId)
				{
					layers.Layers.Remove(lyr);
					break;
				}
			}

			//empty layers
			if (layers.Layers.Count() == 0)
			{
				// Both must be empty. For example, zero layers but two stirrup items keeps the
				// section.
				if (designMemberReinforcedSectionBase.Stirrups.Items.Count() == 0)
				{
					reinforcedMember.RemoveDesignMemberReinforcedSection(section);

					var containerSection = Storage.GetContainer<IReinforcedSection>();
					if (containerSection != null)
					{
						// The Remove call is only attempted when a section container exists and
						// holds at least one entry.
						if (containerSection.Count > 0)
						{
							containerSection.Remove(designMemberReinforcedSectionBase.Id);
						}
					}
				}
			}

			container.SmartReplace(reinforcedMember, reinforcedMember.Id);
		}
	}
}
