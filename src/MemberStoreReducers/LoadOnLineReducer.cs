/*
 * Applies add, copy, delete and update actions to the line loads of one structure load case, which
 * lives in the ContainerStorageImmutable passed as context. Apply finds the load case by the
 * action's POID and gets a new load case object from CreateShallowCopy. It edits a List built from
 * that object's LoadsOnLine, writes the list back, stores the object under the same id and logs an
 * ObjectDiff. One shared instance is created on the first read of Instance.
 */
using SyneLin.ConnectionPresenter;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;
using Redux;
using System.Linq;
using CI;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using PrideZa.SMemberModel;

namespace MemberStoreReducers
{
    internal sealed class LoadOnLineReducer : IActionApplier
    {
        private static LoadOnLineReducer instance;

        private LoadOnLineReducer()
        {
        }

        internal static LoadOnLineReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoadOnLineReducer();
                }

                return instance;
            }
        }

        /// <inheritdoc />
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            ContainerStorageImmutable storage = context as ContainerStorageImmutable;
            var loadCaseContainer = storage.GetContainer<IStructureLoadCase>();

            loadCaseContainer.TryGetValue((action as LoadOnLineAction).POID, out var oldLoadCase);

            // Edits go to a new List from ToList, which reaches the object returned by
            // CreateShallowCopy only through SetLoadsOnLine below; that object then replaces the
            // stored entry.
            var newLoadCase = ModelItemHelper.CreateShallowCopy(oldLoadCase);
            var loadsOnLine = newLoadCase.LoadsOnLine.ToList();

            switch (action)
            {
                case AddLoadOnLineAction addAction:
                    {
                        var newItem = addAction.LoadOnLine.Clone();
                        // New ids follow the current maximum, not the count: ids 1, 4, 2 give 5,
                        // and an empty list gives 1.
                        newItem.Id = loadsOnLine.Any() ? loadsOnLine.Max(m => m.Id) + 1 : 1;
                        newItem.AppliedTo = addAction.AppliedTo;
                        loadsOnLine.Add(newItem);
                        break;
                    }
                case CopyLoadOnLineAction copyAction:
                    // Find returns null when no load has IDToCopy, and nothing is copied; otherwise
                    // the copy takes the next free id after the current maximum.
                    var copyItem = loadsOnLine.Find(item => item.Id == copyAction.IDToCopy)?.Clone() as ILoadOnLine;
                    if (copyItem == null)
                    {
                        break;
                    }
                    copyItem.Id = loadsOnLine.Max(m => m.Id) + 1;
                    loadsOnLine.Add(copyItem);
                    break;
                case DeleteLoadOnLineAction _:
                    {
                        var id = loadsOnLine.FirstIndexOf(item => item.Id == (action as DeleteLoadOnLineAction).ID);
                        loadsOnLine.RemoveAt(id);
                    }
                    break;
                case UpdateLoadOnLineAction updateAction:
                    // Scans from the end and stops at the first hit, so only the last entry with
                    // the matching id is replaced; with no match the list is left as it was.
                    for (int i = loadsOnLine.Count - 1; i >= 0; i--)
                    {
                        if (loadsOnLine[i].Id == updateAction.LoadOnLine.Id)
                        {
                            loadsOnLine[i] = updateAction.LoadOnLine;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }

            // Must run before SmartReplace so the stored load case carries the edited list.
            newLoadCase.SetLoadsOnLine(loadsOnLine);

            loadCaseContainer.SmartReplace(newLoadCase, newLoadCase.Id);

            // Passes a factory rather than a diff; when invoked it builds the ObjectDiff from a
            // further CreateShallowCopy of the stored load case.
            changelog.Add(() => new ObjectDiff(newLoadCase.Id, ModelItemHelper.CreateShallowCopy(newLoadCase), "OnLineLoadCaseReducer"));
        }
    }
}
