/*
 * Adds or replaces one IMemberData, keyed by its Id, in the member data container of the
 * ContainerStorageImmutable passed as context, and logs an ObjectDiff for it. Add actions go
 * through Add and update actions through SmartReplace, and one shared instance is created on first
 * use of Instance.
 */
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using Redux;
using CI.DataModel;
using CI.ProjectData;
using PrideZa.SMemberModel;

namespace MemberStoreReducers
{
    internal sealed class MemberDataReducer : IActionApplier
    {
        private static MemberDataReducer instance;

        private MemberDataReducer()
        {
        }

        internal static MemberDataReducer Instance
        {
            get
            {
                // The ?? assignment creates the instance on the first read and returns the stored
                // one on every later read.
                return instance ?? (instance = new MemberDataReducer());
            }
        }

        /// <inheritdoc />
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            ContainerStorageImmutable storage = context as ContainerStorageImmutable;
            var memberDataContainer = storage.GetContainer<IMemberData>();

            IMemberData itemToReplace = null;

            switch (action)
            {
                case AddMemberDataAction addAction:
                    itemToReplace = addAction.MemberData;
                    memberDataContainer.Add(itemToReplace, itemToReplace.Id);
                    break;
                case UpdateMemberDataAction updateAction:
                    itemToReplace = updateAction.MemberData;
                    memberDataContainer.SmartReplace(itemToReplace, itemToReplace.Id);
                    break;
                default:
                    break;
            }

            // The logged diff uses the item taken from whichever action matched, keyed by that
            // item's Id.
            changelog.Add(() => new ObjectDiff(itemToReplace.Id, ModelItemHelper.CreateShallowCopy(itemToReplace), "SMemberStore"));
        }
    }
}
