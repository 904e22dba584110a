using CI.Common.Store.Actions;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// An action to update the linear general rebar
    /// </summary>
    public class UpdateGeneralRebar : SetStorageAction, IReinforcementAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateGeneralRebar"/> class.
        /// </summary>
        /// <param name="state">SMemberState</param>
        /// <param name="updatedElement">Updated linear general rebar</param>
        /// <param name="updatedShape">Updated shape of the rebar, if any</param>
        public UpdateGeneralRebar(SMemberState state, IRebarSingle updatedElement, IRebarShape updatedShape = null)
        {
            // The change log and the new storage are built separately; the log records only the
            // rebar, not the shape.
            ChangeLogger actionLog = new ChangeLogger();
            actionLog.Add(new Tools.ObjectDiff(updatedElement.Id, updatedElement, string.Empty));
            this.ChangeLogger = actionLog;
            // Edits go into a new storage built from the state's storage, so the existing state's
            // storage stays as it was.
            this.Storage = new ContainerStorageImmutable(state.StructureStorage);
            this.Storage.GetContainer<IRebarSingle>().Update(updatedElement);
            // A null shape leaves the stored shape unchanged.
            if (updatedShape != null)
            {
                this.Storage.GetContainer<IRebarShape>().Update(updatedShape);
            }
        }
    }
}
