/*
 * Strips one design member's reinforcement from a new storage built from the current one. The code
 * looks up the member's reinforced entry by the design member's Id and removes its rebars, shapes,
 * stirrups and sections from their containers. It then swaps the entry for a copy with those
 * groups detached and logs the change. If no entry exists for the Id, nothing is removed or
 * logged.
 */
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace PrideZa.SMemberStore.Actions
{
    public class DeleteReinforcementOnDesignMemberAction : SetStorageAction, CI.Common.Store.Actions.IReinforcementAction
    {
        public DeleteReinforcementOnDesignMemberAction(IDesignMember dm, ContainerStorageImmutable currentStorage) : base()
        {
            Storage = new ContainerStorageImmutable(currentStorage);
            ChangeLogger = new ChangeLogger();

            var reinforcedDesignMemberContainer = Storage.GetContainer<IReinforcedDesignMember>();
            if (reinforcedDesignMemberContainer.TryGetValue(dm.Id, out var value))
            {
                // Groups are read from the stored entry while removals go to this clone, which
                // keeps the original Id.
                var rDM = value.Clone() as IReinforcedDesignMember;
                rDM.Id = value.Id;
                IContainer<IRebarSingle> rsingles = Storage.GetContainer<IRebarSingle>();
                IContainer<IRebarShape> rshapes = Storage.GetContainer<IRebarShape>();

                foreach (var rebarBaseGroup in value.RebarGroups)
                {
                    // Only single rebar groups are removed. Each rebar's shape and the rebar
                    // itself leave their containers before the group is detached from the copy.
                    // Other group kinds stay on the copy.
                    if (rebarBaseGroup.Value is IRebarSingleGroup singleGroup)
                    {
                        foreach (var item in singleGroup.Rebars)
                        {
                            rshapes.RemoveById(item.Shape.Id);
                            rsingles.RemoveById(item.Id);
                        }
                        rDM.RemoveRebarGroup(singleGroup.Id);
                    }
                }

                IContainer<IRebarStirrups> rstirrups = Storage.GetContainer<IRebarStirrups>();
                foreach (var stirrupGroup in value.StirrupGroups)
                {

                    // Only tapered stirrups have their objects deleted here: both shapes and the
                    // stirrup. Every stirrup group is still detached from the copy on the next
                    // step.
                    if (stirrupGroup.Value.Stirrups is RebarTaperedStirrups tstirrup)
                    {
                        rshapes.RemoveById(tstirrup.Shape.Id);
                        rshapes.RemoveById(tstirrup.EndShape.Id);
                        rstirrups.RemoveById(tstirrup.Id);
                    }
                    rDM.RemoveStirrupGroup(stirrupGroup.Value.Id);
                }

                IContainer<IReinforcedSection> rHSections = Storage.GetContainer<IReinforcedSection>();
                // ToList iterates over a snapshot of the sections, so the removal from the copy
                // cannot change the list being looped over.
                foreach (var section in value.DesignSections.ToList())
                {

                    // Each reinforced section is removed by the Id of its link.
                    rHSections.RemoveById(section.ReinforcedSectionLink.Id);
                    rDM.RemoveDesignMemberReinforcedSection(section);
                }
                // Removing and then adding under the same Id replaces the stored entry with the
                // stripped copy.
                reinforcedDesignMemberContainer.RemoveById(rDM.Id);
                reinforcedDesignMemberContainer.Add(rDM, rDM.Id);
                ChangeLogger.Add(new ObjectDiff(rDM.Id, rDM.ParentId, typeof(IReinforcedDesignMember).ToString()));
            }
        }
    }
}
