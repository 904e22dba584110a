/*
 * Applies add, copy, delete and update actions to the point loads on lines of one structure load
 * case. It follows the same path as the line-load reducer: find the case by the action's
 * LoadCaseId, take a CreateShallowCopy, edit a List from GetPointLoadsOnLine, write it back with
 * SetPointLoadsOnLine, replace the stored case and log an ObjectDiff. Unlike that reducer, an
 * update carries several items at once and an add sets a fixed position.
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
    internal sealed class PointLoadOnLineReducer : IActionApplier
    {
        private static PointLoadOnLineReducer instance;

        private PointLoadOnLineReducer()
        {
        }

        internal static PointLoadOnLineReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PointLoadOnLineReducer();
                }

                return instance;
            }
        }

        /// <inheritdoc />
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            ContainerStorageImmutable storage = context as ContainerStorageImmutable;
            var loadCaseContainer = storage.GetContainer<IStructureLoadCase>();

            loadCaseContainer.TryGetValue((action as PointLoadOnLineAction).LoadCaseId, out var oldLoadCase);

            var newLoadCase = ModelItemHelper.CreateShallowCopy(oldLoadCase);
            var loadsOnLine = newLoadCase.GetPointLoadsOnLine().ToList();

            switch (action)
            {
                case AddPointLoadOnLineAction addAction:
                    {
                        var newItem = addAction.PointLoadOnLine.Clone();
                        newItem.AppliedTo = addAction.AppliedTo;
                        // Position is set to 0.5 here whatever the action's item carried, and the
                        // clone's Id is left as Clone produced it.
                        newItem.Position = 0.5;
                        loadsOnLine.Add(newItem);
                        break;
                    }
                case CopyPointLoadOnLineAction copyAction:
                    // A missing IDToCopy yields null and nothing is added; otherwise the copy gets
                    // the current maximum id plus one, so ids 3 and 7 give 8.
                    var copyItem = loadsOnLine.Find(item => item.Id == copyAction.IDToCopy)?.Clone() as IPointLoadOnLine;
                    if (copyItem == null)
                    {
                        break;
                    }
                    copyItem.Id = loadsOnLine.Max(m => m.Id) + 1;
                    loadsOnLine.Add(copyItem);
                    break;
                case DeletePointLoadOnLineAction _:
                    {
                        var id = loadsOnLine.FirstIndexOf(item => item.Id == (action as DeletePointLoadOnLineAction).ID);
                        loadsOnLine.RemoveAt(id);
                    }
                    break;
                case UpdatePointLoadOnLineAction updateAction:
                    // Each incoming item replaces every entry with its id, since the inner loop
                    // does not stop at a match; items whose id is absent are ignored and not
                    // appended.
                    foreach (var item in updateAction.PointLoadsOnLines)
                    {
                        for (int i = loadsOnLine.Count - 1; i >= 0; i--)
                        {
                            if (loadsOnLine[i].Id == item.Id)
                            {
                                loadsOnLine[i] = item;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Written back before SmartReplace so the stored case holds the edited list.
            newLoadCase.SetPointLoadsOnLine(loadsOnLine);

            loadCaseContainer.SmartReplace(newLoadCase, newLoadCase.Id);

            changelog.Add(() => new ObjectDiff(newLoadCase.Id, ModelItemHelper.CreateShallowCopy(newLoadCase), nameof(PointLoadOnLineReducer)));
        }
    }
}
