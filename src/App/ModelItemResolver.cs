/*
 * Maps result-side member and loading references onto items of the structural model by looking
 * them up in typed containers from the model's container storage, reached through the input
 * parameter. Member and loading references are looked up by id, and a miss returns null. An
 * element reference is resolved to the 1D member that owns it. Any unrecognised kind throws
 * InvalidOperationException.
 */
using System;
using System.Linq;

using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel.Result;
using M = GALVENO.StructModel.Structure;

namespace App
{
    internal class ModelItemResolver
    {
        #region Methods

        internal static IModelItem ResolveMemberItem(SyneLin.OpenModel.Result.Member member, IServiceInputParam inputParam)
        {
            switch (member.GetMemberType())
            {
                case MemberType.Member1D:
                    {
                        // The result id is looked up directly among the 1D members. A miss falls
                        // through to the null return below.
                        if (inputParam.StructuralModel.ContainerStorage.GetContainer<M.IMember1D>().TryGetValue(member.Id, out var item))
                        {
                            return item;
                        }

                        break;
                    }
                case MemberType.Element1D:
                    {
                        var container = inputParam.StructuralModel.ContainerStorage.GetContainer<M.IMember1D>();
                        var container2 = inputParam.StructuralModel.ContainerStorage.GetContainer<M.IElement1D>();
                        // An element id is resolved by scanning every member's elements and
                        // returning the first member that holds an element with that id. The cost
                        // grows with the total element count.
                        foreach (var member1D in container)
                        {
                            foreach (var element in member1D.Elements)
                            {
                                if (element.Id == member.Id)
                                {
                                    return member1D;
                                }
                            }
                        }

                        break;
                    }
                default:
                    throw new InvalidOperationException("CIModelImportHelper.GetMemberCI");
            }
            // Reached only when the lookup or the scan finds no match.
            return null;
        }

        internal static IModelItem ResolveLoadingItem(SyneLin.OpenModel.Result.Loading l, IServiceInputParam inputParam)
        {
            switch (l.GetLoadingType())
            {
                case LoadingType.MemberCase:
                    // A failed TryGetValue leaves the out value at its default, so a missing case,
                    // combination or result class comes back as null rather than throwing.
                    inputParam.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().TryGetValue(l.Id, out var item);
                    return item;
                case LoadingType.MemberCombi:
                    inputParam.StructuralModel.ContainerStorage.GetContainer<ICombiInput>().TryGetValue(l.Id, out var combination);
                    return combination;
                case LoadingType.Result1D:
                    inputParam.StructuralModel.ContainerStorage.GetContainer<IResultClass>().TryGetValue(l.Id, out var resultClass);
                    return resultClass;
                default:
                    throw new InvalidOperationException("CIModelImportHelper.GetLoading");
            }
        }

        internal static IModelItem ResolveOwnerMember(IModelItem modelItem, IServiceInputParam inputParam)
        {
            // An item that is already a member is returned unchanged.
            if (modelItem is M.IMember1D mem)
            {
                return mem;
            }
            if (modelItem is M.IElement1D)
            {
                // Here the element is matched with Contains on each member's collection rather
                // than by id, and the result is null when no member holds it.
                return inputParam.StructuralModel.ContainerStorage.GetContainer<M.IMember1D>().FirstOrDefault((M.IMember1D m) => m.Elements.Contains(modelItem));
            }

            throw new InvalidOperationException("CIModelImportHelper.GetMemberCI");
        }

        #endregion Methods
    }
}
