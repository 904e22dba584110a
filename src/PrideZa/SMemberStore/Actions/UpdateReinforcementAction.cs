using CI.Common.Store.Actions;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions;

/// <summary>
/// An action to update the reinforcement in the model.
/// </summary>
public class UpdateReinforcementAction : SetStorageAction, IReinforcementAction
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateReinforcementAction"/> class.
    /// </summary>
    /// <param name="reinforcedDesignMember">Reinforced design member</param>
    /// <param name="member1D">The member to be changed</param>
    /// <param name="currentStorage">Current storage</param>
    /// <param name="service">An instance of <see cref="ISubStructureService"/></param>
    public UpdateReinforcementAction(IReinforcedDesignMember reinforcedDesignMember, IMember1D member1D, ContainerStorageImmutable currentStorage, ISubStructureService service)
    {
        // The service produces both the new storage and the change log; the false argument is
        // passed through unchanged.
        var resultTuple = service.Update3DReinforcement(reinforcedDesignMember, member1D, currentStorage, false);
        this.Storage = resultTuple.Item1;
        this.ChangeLogger = resultTuple.Item2;
    }
}
