/*
 * Reducers that apply store actions to the ContainerStorageImmutable passed in as context, each
 * reading a typed container from it and writing changes back. Material additions insert items
 * keyed by Uid. Member-operation actions rebuild a member's operation list and store it again. A
 * library reload swaps whole containers for materials, cross-sections and bolt assemblies with
 * copies of a repository model's. Fire-exposure updates store a shallow copy. Only the
 * member-operation and fire-exposure reducers record an ObjectDiff in the ChangeLogger, and they
 * do so as deferred lambdas.
 */
namespace MemberStoreReducers
{
    using CI;
    using CI.DataModel;
    using GALVENO.StructModel.Libraries;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Section;
    using GALVENO.StructModel.Serialization;
    using GALVENO.StructModel.Connections;
    using GALVENO.StructModel.Structure;
    using PrideZa.SMemberModel;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.Tools;
    using Redux;
    using PrideZa.SMemberStore.States;
    using CI.DataModel.Model.Structure;
    using SyneLin.OpenModel;
    using GALVENO.StructModel.Structure.FireExposure;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Dynamic;

    internal sealed class MaterialsAddReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var containerStorage = context as ContainerStorageImmutable;
            switch (action)
            {
                // A switch takes the first case whose pattern matches. An action that matched both
                // types would therefore land here as reinforcement material, not in the general
                // material case below.
                case AddReinforcementMaterialsAction toAdd:
                    {
                        // With a null list the lifted comparison null > 0 is false, so a null or
                        // empty Materials list adds nothing and the container is never fetched.
                        if (toAdd.Materials?.Count > 0)
                        {
                            var container = containerStorage.GetContainer<IMatReinforcement>();
                            foreach (var mat in toAdd.Materials)
                            {
                                // Each material goes in under its own Uid. The Boolean result of
                                // Add is stored in ret1 but never read.
                                bool ret1 = container.Add(mat, mat.Uid, false);
                            }
                        }
                        break;
                    }
                case AddMaterialsAction toAdd:
                    {
                        if (toAdd.Materials?.Count > 0)
                        {
                            var container = containerStorage.GetContainer<IMaterial>();
                            foreach (var mat in toAdd.Materials)
                            {
                                bool ret1 = container.Add(mat, mat.Uid, false);
                            }
                        }
                        break;
                    }
            }
        }
    }

    internal sealed class MemberOperationsReducer : IActionApplier
    {
        private static MemberOperationsReducer instance;

        private MemberOperationsReducer()
        {
        }

        /// <summary>
        /// The instance is created on first access and the same object is returned on every later
        /// call.
        /// </summary>
        internal static MemberOperationsReducer Instance => instance ?? (instance = new MemberOperationsReducer());

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var containerStorage = context as ContainerStorageImmutable;
            var memberOperationsContainer = containerStorage.GetContainer<IDesignMemberOperations>();
            var memberOperationAction = action as MemberOperationAction;
            int uid = memberOperationAction.Uid;
            IDesignMemberOperations memberOperations = null;

            // Copy-on-write: a fresh DesignMemberOperations with the same Uid is filled with the
            // stored operations and then edited in place of them. For example, with stored [A, B]
            // and a delete of B, the new object holds [A] and the old one keeps [A, B]. A Uid not
            // yet stored starts from an empty list.
            if (memberOperationsContainer.TryGetValue(uid, out memberOperations))
            {
                var newMO = new DesignMemberOperations { Uid = uid };
                newMO.Operations.AddRange(memberOperations.Operations);
                memberOperations = newMO;
            }
            else
            {
                memberOperations = new DesignMemberOperations { Uid = uid };
            }

            if (action is AddMemberOperationAction toAddMo)
            {
                memberOperations.Operations.Add(toAddMo.Operation);
            }
            else if (action is DeleteMemberOperationAction toDeleteMo)
            {
                memberOperations.Operations.Remove(toDeleteMo.Operation);
            }
            else if (action is UpdateMemberOperationAction toUpdate)
            {
                // Only operations that are ConnectionCmdData can match; the first one with the
                // same OperationId is replaced in place, keeping its position in the list.
                var operationToUpdate = memberOperations.Operations.FirstIndexOf(op =>
                {
                    var conDataCmd = op as SyneLin.Connections.Data.ConnectionCmdData;
                    return conDataCmd != null && conDataCmd.OperationId == toUpdate.Operation.OperationId;
                });

                if (operationToUpdate >= 0)
                {
                    memberOperations.Operations[operationToUpdate] = toUpdate.Operation;
                }
            }

            // The rebuilt object is stored under uid whichever branch ran, including for action
            // types that changed nothing.
            memberOperationsContainer.Update(memberOperations, uid, true);
            // The lambda captures uid and memberOperations, so the diff is built from these values
            // whenever the changelog runs it.
            changelog.Add(() => ObjectDiff.Create(uid, memberOperations.GetType(), PropertyChangeType.Updated));
        }
    }

    internal class LibraryReloadReducer : IActionApplier
    {
        private static LibraryReloadReducer instance;

        internal static LibraryReloadReducer Instance => instance ?? (instance = new LibraryReloadReducer());

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            // Any other action type is ignored. A reload records no changelog entry.
            if (action is ReloadLibItemsAction act)
            {
                var root = context as ContainerStorageImmutable;

                // Materials
                {
                    var matCont = act.RepositoryModel.GetContainer<IMaterial>();
                    var matDict = ImmutableDictionary.CreateBuilder<int, IMaterial>();
                    // The repository's entries are copied into a new immutable dictionary.
                    // UpdateContainer then replaces the whole container in root, so items missing
                    // from the repository disappear rather than being merged.
                    matDict.AddRange(matCont);

                    root.UpdateContainer(matDict.ToImmutable());
                }

                // Cross-sections
                {
                    var crsCont = act.RepositoryModel.GetContainer<ICrossSection>();
                    var crsDict = ImmutableDictionary.CreateBuilder<int, ICrossSection>();
                    crsDict.AddRange(crsCont);

                    root.UpdateContainer(crsDict.ToImmutable());
                }

                // Bolt Assemblies
                {
                    var bltCont = act.RepositoryModel.GetContainer<IBoltAssembly>();
                    var bltDict = ImmutableDictionary.CreateBuilder<int, IBoltAssembly>();
                    bltDict.AddRange(bltCont);

                    root.UpdateContainer(bltDict.ToImmutable());
                }
            }
        }
    }

    internal sealed class FireExposureReducer : IActionApplier
    {
        private static FireExposureReducer instance;

        private FireExposureReducer()
        {
        }

        internal static FireExposureReducer Instance => instance ?? (instance = new FireExposureReducer());

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var structure = context as ContainerStorageImmutable;

            var container = structure.GetContainer<IFireExposureInSubStructure>();

            var updateAction = action as UpdateFireExposureAction;

            // A shallow copy is stored instead of the object held by the action, so the container
            // entry is a separate instance while any nested references stay shared.
            var newObj = ModelItemHelper.CreateShallowCopy<IFireExposureInSubStructure>(updateAction.FireExposure);
            // The copy is keyed by its own Id. Update with true behaves like the member-operation
            // reducer's call above.
            container.Update(newObj, newObj.Id, true);

            changelog.Add(() => ObjectDiff.Create(newObj.Id, newObj.GetType(), PropertyChangeType.Updated));
        }
    }
}
