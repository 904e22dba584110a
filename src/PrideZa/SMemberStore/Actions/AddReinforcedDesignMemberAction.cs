/*
 * Puts a copy of a reinforced design member into a new storage built from the current one, then
 * logs the addition so the change can be tracked by Id.
 */
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace PrideZa.SMemberStore.Actions
{
    public class AddReinforcedDesignMemberAction : SetStorageAction, CI.Common.Store.Actions.IReinforcementAction
    {
        public AddReinforcedDesignMemberAction(IReinforcedDesignMember reinforcedDesignMember, ContainerStorageImmutable currentStorage) : base()
        {
            // Every edit below is made on Storage, never on currentStorage directly.
            Storage = new ContainerStorageImmutable(currentStorage);
            ChangeLogger = new ChangeLogger();

            var reinforcedDesignMemberContainer = Storage.GetContainer<IReinforcedDesignMember>();

            // The member is cloned, and the clone then gets the caller's Id, so the stored copy
            // keeps the same key whatever Clone assigns.
            var newReinforcedDesignMember = reinforcedDesignMember.Clone() as IReinforcedDesignMember;

            newReinforcedDesignMember.Id = reinforcedDesignMember.Id;

            // The copy goes into the container keyed by its Id.
            reinforcedDesignMemberContainer.Add(newReinforcedDesignMember, newReinforcedDesignMember.Id);

            // The log entry records the Id, the parent Id and the interface's type name.
            ChangeLogger.Add(new ObjectDiff(newReinforcedDesignMember.Id, newReinforcedDesignMember.ParentId, typeof(IReinforcedDesignMember).ToString()));
        }
    }
}
