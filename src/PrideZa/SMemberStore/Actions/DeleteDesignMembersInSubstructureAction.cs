using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Services;
using System;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Action to delete design members in a substructure
    /// </summary>
    public sealed class DeleteDesignMembersInSubstructureAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteDesignMembersInSubstructureAction"/> class.
        /// </summary>
        public DeleteDesignMembersInSubstructureAction(DeleteDesignMembersInSubstructureParameters param, ContainerStorageImmutable currentStorage, ISubStructureService service)
        {
            // The service does all the work and returns the updated storage together with its
            // change log, so this constructor only copies both results onto the action.
            var setStorage = service.DeleteDesignMembersInSubStructure(param, currentStorage);
            this.Storage = setStorage.Item1;
            this.ChangeLogger = setStorage.Item2;
        }
    }
}
