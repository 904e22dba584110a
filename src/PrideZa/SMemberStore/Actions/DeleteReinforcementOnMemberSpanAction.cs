/*
 * Deletes all reinforcement a reinforced design member has on one span of a 1D member. The work is
 * done on an editable clone within a new storage snapshot. The span's position is found by
 * rebuilding the span elements of the 1D member and taking the index of the element for the given
 * span. Three kinds of item are then removed when they are on that member and their span element
 * index matches: single-bar groups, stirrup groups and on-span design sections. The related
 * rebars, shapes, stirrups and reinforced sections are taken out of their storage containers.
 * Last, the clone replaces the stored member and its checksum is logged.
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
using StructuralModelTools.Creator;

namespace PrideZa.SMemberStore.Actions
{
	public class DeleteReinforcementOnMemberSpanAction : SetStorageAction, IReinforcementAction, IAction
	{
		public DeleteReinforcementOnMemberSpanAction(IReinforcedDesignMember rdm, IMember1D member1D, ISpan span,
			ContainerStorageImmutable currentStorage)
		{
			Storage = new ContainerStorageImmutable(currentStorage);
			ChangeLogger = new ChangeLogger();
			IContainer<IReinforcedDesignMember> container = Storage.GetContainer<IReinforcedDesignMember>();
			IReinforcedDesignMember reinforcedMember = rdm.GetEditableClone() as IReinforcedDesignMember;
			// Material-division reinforcement is cleared for the whole member, not just the chosen
			// span.
			reinforcedMember.RemoveAllMaterialDivisionReinforcement(rdm.Id);

			var spanElements = new SpanElementCreator().Create(member1D, true);
			var spanElement = spanElements.FirstOrDefault(x => x.Span.Id == span.Id);
			// Items are matched by position, not by span Id. For example, if the span is the third
			// element, only items with SpanElementIndex 2 on this member are removed.
			var spanElementIndex = spanElements.IndexOf(spanElement);

			IContainer<IRebarSingle> containerS = Storage.GetContainer<IRebarSingle>();
			IContainer<IRebarShape> containerShape = Storage.GetContainer<IRebarShape>();

			// This loop reads the original member but edits the clone, so the groups being looped
			// over are never changed during the loop.
			foreach (var rebarGroupCont in rdm.RebarGroups)
			{
				// Only single-bar groups are handled here; groups of any other kind are skipped.
				var rsGroup = rebarGroupCont.Value as IRebarSingleGroup;
				if (rsGroup == null)
					continue;
				var drs = rsGroup.DesignMemberReinforcedSection as IDesignMemberReinforcedSectionOnSpan;

				if (drs != null)
				{
					if (drs.Member1D == member1D.Id)
					{
						if (drs.SpanElementIndex == spanElementIndex)
						{
							foreach (var rs in rsGroup.Rebars)
							{
								// Each rebar's shape is removed together with the rebar itself.
								containerShape.Remove(rs.Shape.Id);
								containerS.Remove(rs.Id);
							}

							reinforcedMember.RemoveRebarGroup(rsGroup.Id);
						}
					}
				}
			}

			// Stirrups
			IContainer<IRebarStirrups> containerStirrups = Storage.GetContainer<IRebarStirrups>();
			foreach (var rebarGroupCont in rdm.StirrupGroups)
			{
				var stirrupsGroup = rebarGroupCont.Value;
				var drs = stirrupsGroup.DesignMemberReinforcedSection as IDesignMemberReinforcedSectionOnSpan;

				if (drs != null)
				{
					if (drs.Member1D == member1D.Id)
					{
						if (drs.SpanElementIndex == spanElementIndex)
						{
							// Only tapered stirrups have their start shape, end shape and stirrups
							// entry removed from storage. For any other kind, only the group is
							// removed from the member.
							var taperedStirrups = stirrupsGroup.Stirrups as RebarTaperedStirrups;
							if (taperedStirrups != null)
							{
								containerShape.Remove(taperedStirrups.Shape.Id);
								containerShape.Remove(taperedStirrups.EndShape.Id);
								containerStirrups.Remove(taperedStirrups.Id);
							}

							reinforcedMember.RemoveStirrupGroup(stirrupsGroup.Id);
						}
					}
				}
			}

			// normal reinforced sections
			var containerSection = Storage.GetContainer<IReinforcedSection>();

			// The list is copied before looping, so the removals made on the clone below do not
			// affect this loop.
			var sectionBases = rdm.DesignSections.ToList();
			foreach (var section in sectionBases)
			{
				var rc = section as IDesignMemberReinforcedSectionOnSpan;
				if (rc != null)
				{
					if (rc.Member1D == member1D.Id && rc.SpanElementIndex == spanElementIndex)
					{
						containerSection.Remove(rc.ReinforcedSectionLink.Id);
						reinforcedMember.RemoveDesignMemberReinforcedSection(rc);
					}
				}
			}

			container.SmartReplace(reinforcedMember, reinforcedMember.Id);
			// Here the checksum is logged after every removal, so it reflects the final state of
			// the member.
			ChangeLogger.Add(new ObjectDiff(reinforcedMember.Id,
				reinforcedMember.CheckSum, nameof(ChangeLogger.CrucialDifferences)));
		}
	}
}
