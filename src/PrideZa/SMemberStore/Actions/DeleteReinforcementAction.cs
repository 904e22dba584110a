/*
 * Builds a new storage from the current one and empties five reinforcement containers in it:
 * reinforced design members, reinforced sections, rebar shapes, stirrups and single rebars. This
 * wipes reinforcement for every design member at once, not for a single one.
 */
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Reinforcement3D;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Tools;

namespace PrideZa.SMemberStore.Actions
{
    public class DeleteReinforcementAction : SetStorageAction, CI.Common.Store.Actions.IReinforcementAction
    {
        public DeleteReinforcementAction(ContainerStorageImmutable currentStorage, IDesignMemberInSubStructure dm = null) : base()
        {
            // The clears below act on containers taken from this new storage.
            Storage = new ContainerStorageImmutable(currentStorage);

            IContainer<IReinforcedDesignMember> rDMs = Storage.GetContainer<IReinforcedDesignMember>();
            // A container type that the storage does not hold comes back null here and is skipped.
            if (rDMs != null)
            {
                // An already empty container is left alone, so Clear runs only when there is
                // something to remove.
                if (rDMs.Count > 0)
                {
                    rDMs.Clear();
                }
            }
            // The remaining containers follow the same pattern of skipping null and empty
            // containers before clearing.
            IContainer<IReinforcedSection> rSections = Storage.GetContainer<IReinforcedSection>();
            if (rSections != null)
            {
                if (rSections.Count > 0)
                {
                    rSections.Clear();
                }
            }
            IContainer<IRebarShape> rshapes = Storage.GetContainer<IRebarShape>();
            if (rshapes != null)
            {
                if (rshapes.Count > 0)
                {
                    rshapes.Clear();
                }
            }
            IContainer<IRebarStirrups> rstirrups = Storage.GetContainer<IRebarStirrups>();
            if (rstirrups != null)
            {
                if (rstirrups.Count > 0)
                {
                    rstirrups.Clear();
                }
            }
            IContainer<IRebarSingle> rsingles = Storage.GetContainer<IRebarSingle>();
            if (rsingles != null)
            {
                if (rsingles.Count > 0)
                {
                    rsingles.Clear();
                }
            }
        }
    }
}
