/*
 * Picks the existing internal-force entry that a force target in an ordered list of member groups
 * should follow. The method matches forces-map entries to groups by ID and compares their list
 * indexes with the target group's index. A forward pass keeps a candidate at or before the target,
 * and a backward pass keeps one at or after it. The trim settings of the first and last groups
 * then choose between these two candidates, giving Basic orientation for the earlier one and
 * Opposite for the later one. When the needed candidate is missing, a Center entry on an end group
 * is built instead.
 */
using CI.Common.Extensions;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.ViewModels.Tables;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Returns true with an orientation and a fresh GroupSelector built from the chosen
        /// candidate. Returns false with Basic orientation and a null selector only when no group
        /// is trimmed and neither scan found a candidate. Example: memberGroup [A, B, C], target
        /// group B, map entries for A and C. The forward pass keeps A and the backward pass keeps
        /// C. With no trim, A wins with Basic.
        /// </summary>
        private static bool TryResolveForceTarget(
            GroupSelector currentTarget,
            List<Model2DGroup> memberGroup,
            ForcesMap originalMap,
            out OrientationType orientation,
            out GroupSelector internalForce)
        {
            GroupSelector tmpMap = null;
            // If the target's group is not in memberGroup, curPos is -1. No entry can then match
            // before or at the target, and every matched entry counts as after it.
            var curPos = memberGroup.IndexOf(currentTarget.NewGroup);

            foreach (var item in originalMap)
            {
                // Entries are matched to groups by ID, and the result refers to the memberGroup
                // instance. Entries whose ID has no group are ignored.
                var compareItemGroup = memberGroup.Find(p => p.ID == item.ID);
                if (compareItemGroup == null)
                    continue;

                var itemPos = memberGroup.IndexOf(compareItemGroup);

                // tmpMap is overwritten on every qualifying entry, so the last qualifier in map
                // order wins. If the map lists entries in member order, this is the nearest entry
                // before the target.
                if (itemPos < curPos)
                {
                    tmpMap = new GroupSelector()
                    {
                        NewGroup = compareItemGroup,
                        MemberLength = item.MemberLength,
                        MemberInternalForcesPos = item.MemberInternalForcesPos
                    };
                }

                // An entry on the target's own group qualifies only if the target position is
                // Left, Center or Right and the lengths differ by at most 1e-10. The entry's own
                // position is copied, not the target's.
                if (itemPos == curPos)
                {
                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Left)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMap = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }

                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Center)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMap = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }

                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Right)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMap = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }
                }
            }

            GroupSelector tmpMapGreaterThan = null;

            // The reversal works on a copy, so originalMap keeps its order. Because of the
            // overwriting, the final candidate is the earliest qualifier in the original order.
            var forcesOrigList = originalMap.ToList();
            forcesOrigList.Reverse();
            foreach (var item in forcesOrigList)
            {
                var compareItemGroup = memberGroup.Find(p => p.ID == item.ID);
                if (compareItemGroup == null)
                    continue;

                var itemPos = memberGroup.IndexOf(compareItemGroup);
                // With curPos -1, every matched entry passes this test.
                if (itemPos > curPos)
                {
                    tmpMapGreaterThan = new GroupSelector()
                    {
                        NewGroup = compareItemGroup,
                        MemberLength = item.MemberLength,
                        MemberInternalForcesPos = item.MemberInternalForcesPos
                    };
                }

                if (itemPos == curPos)
                {
                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Left)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMapGreaterThan = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }

                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Center)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMapGreaterThan = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }

                    if (currentTarget.MemberInternalForcesPos == InternalForcesPosType.Right)
                    {
                        if (item.MemberLength.IsAlmostEqual(currentTarget.MemberLength, 1e-10))
                        {
                            tmpMapGreaterThan = new GroupSelector()
                            {
                                NewGroup = compareItemGroup,
                                MemberLength = item.MemberLength,
                                MemberInternalForcesPos = item.MemberInternalForcesPos
                            };
                        }
                    }
                }
            }

            Model2DGroup hasTrimAttributeBegin = null;
            Model2DGroup hasTrimAttributeEnd = null;

            // Only the first group decides the Begin trim and only the last decides the End trim.
            // A one-group list tests the same group for both.
            var selectSteelGroup = memberGroup.FirstOrDefault();
            if (selectSteelGroup != null)
            {
                var memberParam = selectSteelGroup.GetAttribute<IMember1DParam>();
                if (memberParam != null)
                {
                    if (memberParam.TrimMemberType == TrimMemberType.Begin ||
                        memberParam.TrimMemberType == TrimMemberType.Both)
                        hasTrimAttributeBegin = selectSteelGroup;
                }
            }

            var lastSteelGroup = memberGroup.LastOrDefault();
            if (lastSteelGroup != null)
            {
                var memberParam = lastSteelGroup.GetAttribute<IMember1DParam>();
                if (memberParam != null)
                {
                    // hasTrimAttributeEnd is only ever compared with null below, so which group it
                    // holds does not matter.
                    if (memberParam.TrimMemberType == TrimMemberType.End ||
                        memberParam.TrimMemberType == TrimMemberType.Both)
                        hasTrimAttributeEnd = selectSteelGroup;
                }
            }


            // The out parameters must be set before any return. These defaults are what a false
            // result reports.
            orientation = OrientationType.Basic;
            internalForce = null;
            // With no trim, the earlier candidate is preferred over the later one.
            if (hasTrimAttributeBegin == null && hasTrimAttributeEnd == null)
            {
                if (tmpMap == null && tmpMapGreaterThan == null)
                    return false;

                if (tmpMap != null)
                {
                    orientation = OrientationType.Basic;
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMap.NewGroup,
                        MemberLength = tmpMap.MemberLength,
                        MemberInternalForcesPos = tmpMap.MemberInternalForcesPos,
                    };
                    internalForce = _newForceMap;
                    return true;
                }

                if (tmpMapGreaterThan != null)
                {
                    orientation = OrientationType.Opposite;
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMapGreaterThan.NewGroup,
                        MemberLength = tmpMapGreaterThan.MemberLength,
                        MemberInternalForcesPos = tmpMapGreaterThan.MemberInternalForcesPos
                    };
                    internalForce = _newForceMap;
                    return true;
                }
            }

            // With both ends trimmed, the preference is the same. If neither candidate exists,
            // control falls into the Begin branch below, which returns true.
            if (hasTrimAttributeBegin != null && hasTrimAttributeEnd != null)
            {
                if (tmpMap != null)
                {
                    orientation = OrientationType.Basic;
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMap.NewGroup,
                        MemberLength = tmpMap.MemberLength,
                        MemberInternalForcesPos = tmpMap.MemberInternalForcesPos,
                    };
                    internalForce = _newForceMap;
                    return true;
                }

                if (tmpMapGreaterThan != null)
                {
                    orientation = OrientationType.Opposite;
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMapGreaterThan.NewGroup,
                        MemberLength = tmpMapGreaterThan.MemberLength,
                        MemberInternalForcesPos = tmpMapGreaterThan.MemberInternalForcesPos
                    };
                    internalForce = _newForceMap;
                    return true;
                }
            };

            // A Begin trim forces Opposite orientation and uses only the later candidate, ignoring
            // tmpMap.
            if (hasTrimAttributeBegin != null)
            {
                orientation = OrientationType.Opposite;
                if (tmpMapGreaterThan != null)
                {
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMapGreaterThan.NewGroup,
                        MemberLength = tmpMapGreaterThan.MemberLength,
                        MemberInternalForcesPos = tmpMapGreaterThan.MemberInternalForcesPos
                    };
                    internalForce = _newForceMap;
                }
                else
                {
                    // Fallback is a Center entry on the last group, using the full length of its
                    // Member1DAttribute parameter.
                    var trimMemberParam = lastSteelGroup.GetAttribute<Member1DAttribute>();
                    if (trimMemberParam != null)
                    {
                        // The cast to object makes this a plain reference check against null,
                        // bypassing any overloaded equality operator.
                        if ((object)trimMemberParam.Member1DParam != null)
                        {
                            var _newForceMap = new GroupSelector()
                            {
                                NewGroup = lastSteelGroup,
                                MemberLength = trimMemberParam.Member1DParam.GetLength(),
                                MemberInternalForcesPos = InternalForcesPosType.Center
                            };
                            internalForce = _newForceMap;
                        }
                    }
                }
                // Returns true even when the last group lacks the attribute and internalForce
                // stays null, so callers must null-check it.
                return true;
            }

            // An End trim alone forces Basic orientation and uses only the earlier candidate.
            if (hasTrimAttributeEnd != null)
            {
                orientation = OrientationType.Basic;
                if (tmpMap != null)
                {
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = tmpMap.NewGroup,
                        MemberLength = tmpMap.MemberLength,
                        MemberInternalForcesPos = tmpMap.MemberInternalForcesPos
                    };
                    internalForce = _newForceMap;
                }
                else
                {
                    // Fallback is a Center entry on the first group with length 0.
                    var _newForceMap = new GroupSelector()
                    {
                        NewGroup = selectSteelGroup,
                        MemberLength = 0,
                        MemberInternalForcesPos = InternalForcesPosType.Center
                    };
                    internalForce = _newForceMap;
                }
                return true;
            }

            return false;
        }
    }
}
