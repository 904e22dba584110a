using CI.Common.Store.Actions;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace PrideZa.SMemberStore.Actions;

/// <summary>
/// An action to delete the general linear rebar
/// </summary>
public class DeleteGeneralRebar : SetStorageAction, IReinforcementAction
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteGeneralRebar"/> class.
    /// </summary>
    /// <param name="state">SMemberState</param>
    /// <param name="deletedElement">Deleted linear general rebar</param>
    /// <param name="designMemberID">Could be Estimation MemberId</param>
    public DeleteGeneralRebar(SMemberState state, IRebarGeneralGroup deletedElement, int designMemberID)
    {
        ChangeLogger actionLog = new ChangeLogger();
        // The deleted group is logged through InsertUpdated, the same call used for updates.
        actionLog.Add(new Tools.ObjectDiff(deletedElement.Id, deletedElement, string.Empty));
        this.ChangeLogger = actionLog;
        this.Storage = new ContainerStorageImmutable(state.StructureStorage);

        // update IReinforcedDesignMember
        var designMemberContainer = this.Storage.GetContainer<IReinforcedDesignMember>();

        // get a copy that can be modified
        IReinforcedDesignMember designMemberCloned = designMemberContainer[designMemberID].Clone() as IReinforcedDesignMember;
        // A clone gets a new id; the stored member's id is set on it so the update below finds
        // the stored entry and the log names it.
        designMemberCloned.Id = designMemberID;

        designMemberCloned.RemoveRebarGroup(deletedElement.Id);
        this.ChangeLogger.Add(new ObjectDiff(designMemberCloned.Id, designMemberCloned, "IReinforcedDesignMember containing the IRebarGroup to be deleted"));

        // The result of Update is kept in a local but not checked; rebar removal runs whatever it
        // returns.
        bool updated = designMemberContainer.Update(designMemberCloned, designMemberCloned.Id);
        var rebarContainer = this.Storage.GetContainer<IRebarSingle>();
        var rebarShapeContainer = this.Storage.GetContainer<IRebarShape>();

        // Each rebar in the group is removed together with its own shape; a rebar without a shape
        // removes only the rebar.
        foreach (IRebarSingle singl in deletedElement.Rebars)
        {
            // The shape is read before the rebar is removed from the container.
            IRebarShape shape = singl.Shape;
            rebarContainer.Remove(singl.Id);
            if (shape != null)
            {
                rebarShapeContainer.Remove(shape.Id);
            }
        }
    }
}
