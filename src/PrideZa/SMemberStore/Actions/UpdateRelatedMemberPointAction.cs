using System;

namespace PrideZa.SMemberStore.Actions
{
    using Services;
    using SMemberModel;


    /// <summary>
    /// Action to update related member position
    /// </summary>
    public sealed class UpdateRelatedMemberPointAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateRelatedMemberPointAction"/> class.
        /// </summary>
        public UpdateRelatedMemberPointAction(UpdateRelatedMemberPointParameters param, ContainerStorageImmutable currentStorage, ISubStructureService service)
        {
            // The storage and change log are assigned together from one result.
            var setStorage = service.UpdateRelatedMemberPoint(param, currentStorage);
            Storage = setStorage.Item1;
            ChangeLogger = setStorage.Item2;
        }
    }
}
