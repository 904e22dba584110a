/*
 * Part of the internal force command: it recomputes member internal forces at selected points,
 * checks them against the forces already stored in the parameter, and turns the first and last
 * results into line impulse loads. BuildInternalForces builds selectors and a per-block sorted map
 * of stored forces. It then resolves each selector through CreateMemberForceEntry, computes its
 * force, and flags stored forces whose values drift. AddEndInternalForces takes the first and last
 * entries of that result and, for each resolved entry at the same member and position, creates an
 * opposing or matching load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using CI.Common;
using CI.Common.Log;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.GraphicModel;
using SyneLin.DRDesign.GraphicModel.Nonconformity;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignDRModel2DClearSript;
using HelperMethods;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Returns null when selectors cannot be built or none exist, so callers must handle null
        /// rather than an empty map.
        /// </summary>
        private static ForcesMap BuildInternalForces(
            IScriptExecutionContext _this,
            IInternalForceParam result,
            IDRModel2D lDesignModel, List<Model2DGroup> lGroupBlocks, List<LoadImpulse2D> lLoadImpulses,
            IDRCalcCase lDRCalcCase)
        {
            // A null list signals failure and an empty list means nothing to evaluate; both end in
            // null below.
            List<GroupSelector> lAllInternalForces = CreateGroupSelectors(_this, result, lDesignModel, lGroupBlocks, lLoadImpulses);
            if (lAllInternalForces == null)
            {
                return null;
            }
            if (lAllInternalForces.Count > 0)
            {
                ForcesMap init_forces_map = new ForcesMap();

                // Stored forces are grouped by block in lGroupBlocks order, each group sorted by X
                // and then by PosType, so later lookups and CalculateInternalForce see a stable
                // sequence.
                foreach (var block in lGroupBlocks)
                {
                    init_forces_map.AddRange(result.InternalForces.Where(i => block == i.Block).OrderBy(i => i.X).ThenBy(i => i.PosType));
                }

                var lAllForcesFinal = new ForcesMap();
                // True only for the first selector; it is cleared at the end of every iteration,
                // even when no entry could be resolved.
                bool first = true;
                foreach (var selector in lAllInternalForces)
                {
                    // Null when the group has no member geometry or CheckModelPosition rejects the
                    // position; such selectors add nothing to the result.
                    ResolvedForceEntry pointsInternalForce = CreateMemberForceEntry(selector, lDesignModel, lGroupBlocks, init_forces_map);
                    if (pointsInternalForce != null)
                    {
                        InternalForce internalForce = CalculateInternalForce(lDesignModel, pointsInternalForce, first, lLoadImpulses, init_forces_map);
                        ModelBase memberModel = selector.Group.Models.FirstOrDefault();
                        // Stays -1 when no stored force matches, so the new member force is not
                        // tied to an existing one.
                        int finalForceId = -1;
                        // The stored force whose block, position and contour side match this
                        // selector is compared.
                        var findForce = init_forces_map.FirstOrDefault(f => f.Block == selector.Group && f.X.EqualWithDelta(selector.X, 1e-10) && f.PosType == selector.PosType);

                        if (findForce != null)
                        {
                            // Each component is compared with an absolute tolerance of 1000 in the
                            // force units. For example, stored moment 5000 against computed 5800
                            // passes, while 6500 would flag a mismatch.
                            finalForceId = findForce.Id;
                            if (!internalForce.Moment.EqualWithDelta(findForce.InternalForce.Moment, 1000d)
                                || !internalForce.Shear.EqualWithDelta(findForce.InternalForce.Shear, 1000d)
                                || !internalForce.Normal.EqualWithDelta(findForce.InternalForce.Normal, 1000d))
                            {
                                // The stored entry receives a fresh object holding the computed
                                // values, so the map now reflects the recalculated force.
                                InternalForce prev_force = new InternalForce();
                                prev_force.Moment = internalForce.Moment;
                                prev_force.Shear = internalForce.Shear;
                                prev_force.Normal = internalForce.Normal;
                                findForce.InternalForce = prev_force;

                                // Strict equilibrium raises an error issue on both the force and
                                // the calculation case; otherwise the same pair gets a warning
                                // issue.
                                if (result.IsStrictEquilibrium)
                                {
                                    ProjectExpert.SetMessageForObject(findForce, lDesignModel.LastZoneStepModel, typeof(IssueNoEquilibriumInternalForces));
                                    ProjectExpert.SetMessageForObject(lDRCalcCase as ModelBase, lDesignModel.LastZoneStepModel, typeof(IssueNoEquilibriumInternalForces));
                                }
                                else
                                {
                                    ProjectExpert.SetMessageForObject(findForce, lDesignModel.LastZoneStepModel, typeof(IssueNoEquilibriumInternalForcesWarning));
                                    ProjectExpert.SetMessageForObject(lDRCalcCase as ModelBase, lDesignModel.LastZoneStepModel, typeof(IssueNoEquilibriumInternalForcesWarning));
                                }
                                GLConverter converter = GLConverter.Instance;
                                // The member name falls back to an empty string when the group has
                                // no model; the position is formatted twice with the current
                                // thread culture.
                                string message = string.Format(LangItems.TextMessage_WrongForceAppliedToModel.Text(),
                                    memberModel != null ? memberModel.Name : string.Empty,
                                    converter.Convert(selector.X, typeof(double), null, Thread.CurrentThread.CurrentCulture),
                                    converter.Convert(selector.X, typeof(double), LangItems.TextMessage_WrongForceAppliedToModel, Thread.CurrentThread.CurrentCulture)
                                    );

                                // Only Left and Right add a contour note; any other position type
                                // leaves the message without one.
                                if (selector.PosType == InternalForcesPosType.Left)
                                {
                                    message += "," + LangItems.TextMessage_AppliedToLeftContour__.Text();
                                }
                                else if (selector.PosType == InternalForcesPosType.Right)
                                {
                                    message += "," + LangItems.TextMessage_RightContour__.Text();
                                }
                                message += LangItems.TextMessage_InCalculationCase___.Text() + lDRCalcCase.Name + LangItems.TextMessage_ComputedNormalStress.Text();

                                findForce.SetMessage(message);
                            }
                        }

                        // A result entry needs a member id, so groups without models are computed
                        // and checked but not returned.
                        if (memberModel != null)
                        {
                            MemberInternalForce newInternalForce2 = new MemberInternalForce(finalForceId, memberModel.Id, selector.X, selector.PosType, internalForce);
                            lAllForcesFinal.Add(newInternalForce2);
                        }
                    }
                    first = false;
                }
                return lAllForcesFinal;
            }
            return null;
        }

        /// <summary>
        /// Does nothing when there are no final forces, when entries cannot be built, or when none
        /// exist.
        /// </summary>
        private static void AddEndInternalForces(
            IScriptExecutionContext _this,
            IInternalForceParam result,
            IDRModel2D lDesignModel, List<Model2DGroup> lGroupBlocks,
            ForcesMap lAllForcesFinal, IDRCalcCase2D lDRCalcCase, Model2DGroup zone2d)
        {
            if (!lAllForcesFinal.Any())
            {
                return;
            }
            List<ResolvedForceEntry> lAllInternalForces = CreateForceEntries(_this, result, lDesignModel, lGroupBlocks);
            if (lAllInternalForces == null)
            {
                return;
            }
            if (lAllInternalForces.Count > 0)
            {
                ForcesMap init_forces_map = new ForcesMap();
                // Only the first and last final forces are used; with a single force the same
                // entry is added twice and is checked at both ends.
                init_forces_map.Add(lAllForcesFinal.First());
                init_forces_map.Add(lAllForcesFinal.Last());

                var lAllForcesModify = init_forces_map;
                {
                    foreach (var block in lAllInternalForces)
                    {
                        // The member geometry supplies the edge along which each load is placed.
                        var block_model = block.Group.GetAttribute<Member1DAttribute>();
                        var findOldForce = lAllForcesModify.First();

                        // An entry matches when its group contains the force's member and its X
                        // equals the force's X within 1e-10.
                        if (block.Group.Models.Any(m => m.Id == findOldForce.MemberId))
                        {
                            if (block.X.EqualWithDelta(findOldForce.X, 1e-10))
                            {
                                // At the start end the force is multiplied by -1 and its shear is
                                // then negated separately, so shear gets one more sign flip than
                                // the scaling alone gives.
                                var newForce = findOldForce.InternalForce.Multiply(-1);
                                newForce.Shear = newForce.Shear * -1.0;

                                // The load is created with id -1 at the entry's position on the
                                // member edge, carrying the entry's solver data.
                                CreateLineImpulseLoads(_this, lDesignModel, lDRCalcCase, -1, newForce, block_model.EdgeInModel, block.X, zone2d, block.SolverData);
                            }
                        }

                        // The end check is independent of the start check, so one entry can
                        // produce two loads.
                        findOldForce = lAllForcesModify.Last();
                        if (block.Group.Models.Any(m => m.Id == findOldForce.MemberId))
                        {
                            if (block.X.EqualWithDelta(findOldForce.X, 1e-10))
                            {
                                // At the far end the scale is 1, and only the shear is negated.
                                var newForce = findOldForce.InternalForce.Multiply(1);
                                newForce.Shear = newForce.Shear * -1.0;

                                CreateLineImpulseLoads(_this, lDesignModel, lDRCalcCase, -1, newForce, block_model.EdgeInModel, block.X, zone2d, block.SolverData);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the group has no Member1DAttribute or when CheckModelPosition rejects
        /// the position.
        /// </summary>
        private static ResolvedForceEntry CreateMemberForceEntry(GroupSelector selector,
            IDRModel2D lDesignModel, List<Model2DGroup> lGroupBlocks,
            ForcesMap forcesMap)
        {
            var geom = selector.Group.GetAttribute<Member1DAttribute>();
            Point p = default(Point);
            if (geom != null)
            {
                // The connection point on the member edge at selector.X is written into p.
                geom.EdgeInModel.GetConnectionPoint(selector.X, ref p);
                OrientationType type = OrientationType.Basic;
                GroupSelector connectedSelector;
                // CheckModelPosition decides the orientation and the connected selector, and the
                // entry is built only when it returns true.
                if (CheckModelPosition(selector, lGroupBlocks, forcesMap, out type, out connectedSelector))
                {
                    ResolvedForceEntry newInternalForce = new ResolvedForceEntry();
                    // The entry is tied to the block list before its group, position, point and
                    // connected group are set.
                    newInternalForce.SetBlock(lGroupBlocks);
                    newInternalForce.Orientation = type;
                    newInternalForce.Group = selector.Group;
                    newInternalForce.X = selector.X;
                    newInternalForce.Point = p;
                    newInternalForce.ConnectedGroup = connectedSelector.Group;
                    newInternalForce.ConnectedX = connectedSelector.X;

                    return newInternalForce;
                }
            }
            return null;
        }
    }
}
