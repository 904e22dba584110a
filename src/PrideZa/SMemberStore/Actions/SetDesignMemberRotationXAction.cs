using System;

namespace PrideZa.SMemberStore.Actions
{
    using Services;
    using SMemberModel;


    /// <summary>
    /// Action to set rotationX
    /// </summary>
    public sealed class SetDesignMemberRotationXAction : SetStorageAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetDesignMemberRotationXAction"/> class.
        /// </summary>
        public SetDesignMemberRotationXAction(SetDesignMemberRotationXParams param, ContainerStorageImmutable currentStorage, ISubStructureService service)
        {
            // The service returns the new storage and its change log as one tuple, so both fields
            // always come from the same call.
            var setStorage = service.SetDesignMemberRotationX(param, currentStorage);
            this.Storage = setStorage.Item1;
            this.ChangeLogger = setStorage.Item2;
        }
    }
}
