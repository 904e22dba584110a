/*
 * Turns the sampled internal forces of one member in a calc case into impulse loads along the
 * member's line. It finds the member group for the calc case id and reads its 1D member attribute.
 * It unions the group's item regions with the regions of bearing-plate parts, then cuts that union
 * with the member line to get the region used for point loads. Between the end frames found by
 * GetEndForces, it emits one load at the start, one per pair of neighbouring samples, and one at
 * the end.
 */
using CI.Common;
using CI.Geometry2D;
using CI.Math;
using CI.StructuralElements;
using ClipperLib;
using SyneLin.DRDesign.Data;
using static SyneLin.DRDesign.Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesign.Commands
{
    public sealed partial class CreateInternalForceCommand : DRDesignCommandBase
    {
        private static void ComputeMemberInternalForces(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext scriptExecutionContext
        , IInternalForceParam inputData
        , IDRModel2D drModel
        , IDRCalcCase2D calcCase
        , int calcCaseId
        , Data.ForcesMap forcesMap
        , Model2DGroup group)
        {
            // The filter holds the calc case id and the model so its predicates can match the
            // group and the bearing-plate parts for this case.
            var filter = new ModelPlateFilter();
            filter.ModelId = calcCaseId;
            filter.Model = drModel;
            filter.ModelGroup = drModel.Member.Groups.FirstOrDefault(filter.IsModelGroupMatch);
            var member = filter.ModelGroup;
            // Without a matching group, or a group without a 1D member, the method returns and
            // adds no loads.
            if (member == null)
                return;
            var member1DAttribute = member.GetAttribute<Member1DAttribute>();
            if (member1DAttribute == null || member1DAttribute.Member1D == null)
                return;

            var holes = member.Items.Select(ModelIdCache.SortKeySelectors.ToModelRegion).ToList();
            var wires = drModel.Member.Items.OfType<MemberPart2D>()
                .Where(filter.HasBearingPlateMember)
                .Select(ModelIdCache.SortKeySelectors.ToPartRegion).ToList();
            var boardRegion = new List<IRegion2D>();
            boardRegion.AddRange(holes);
            boardRegion.AddRange(wires);
            // Both fill types are nonzero, so overlapping item and plate regions merge into one
            // outline. Only the first polygon of the union is cut with the member line.
            var clipper = new ClipperController(5d, 1e+07, true);
            clipper.SubjectFillType = PolyFillType.pftNonZero;
            clipper.ClipFillType = PolyFillType.pftNonZero;
            clipper.AddRegions(boardRegion, PolyType.ptSubject);
            var actualRegion = Member2DHelper.Intersect(clipper.Union().FirstOrDefault(), member1DAttribute.MemberLine);
            // Both frames start as null and stay null when GetEndForces finds no end. A null frame
            // selects the point-load branch at that end.
            ForceSelector beginFrame = null;
            ForceSelector endFrame = null;
            GetEndForces(drModel, calcCaseId, member1DAttribute, ref beginFrame, ref endFrame);

            var posXForces = FilterMemberForces(calcCaseId, forcesMap, beginFrame, endFrame);
            // A null or empty sample list produces no loads at all.
            if (posXForces != null)
            {
                if (posXForces.Count > 0)
                {
                    var firstPosition = posXForces[0].Position;
                    var firstPointForces = posXForces[0].InternalForce;
                    // With no begin frame, or one at position zero, the first sample becomes a
                    // point load there. Vy and Mz are negated and N keeps its sign.
                    if (beginFrame == null || DoubleEx.IsZero(beginFrame.Position))
                    {
                        var ifSPoint = new InternalForce();
                        ifSPoint.Vy = -firstPointForces.Vy;
                        ifSPoint.N = firstPointForces.N;
                        ifSPoint.Mz = -firstPointForces.Mz;
                        var firstInternalForce = ifSPoint;
                        CreatePointImpulseLoads(scriptExecutionContext, inputData, drModel, calcCase, firstInternalForce, member1DAttribute.Member1D, firstPosition, actualRegion, group);

                    }
                    else if (DoubleEx.IsGreaterOrEqual(firstPosition, beginFrame.Position, 1e-10))
                    {
                        var ifSPoint = new InternalForce();
                        ifSPoint.Vy = -firstPointForces.Vy;
                        ifSPoint.N = firstPointForces.N;
                        ifSPoint.Mz = -firstPointForces.Mz;
                        var lineForceInitial = ifSPoint;
                        CreateLineImpulseLoads(scriptExecutionContext, drModel, calcCase, -1, lineForceInitial, member1DAttribute.Member1D, firstPosition, group, beginFrame.SolverData);
                    }
                    else if (posXForces.Count > 1)
                    {

                        var startForce = InternalForce.Create(firstPosition, posXForces[1].Position, beginFrame.Position, firstPointForces, posXForces[1].InternalForce);
                        startForce.Vy = startForce.Vy * -1;
                        startForce.Mz = startForce.Mz * -1;
                        CreateLineImpulseLoads(scriptExecutionContext, drModel, calcCase, -1, startForce, member1DAttribute.Member1D, beginFrame.Position, group, beginFrame.SolverData);
                    }

                    for (var i = 1; i < posXForces.Count; i++)
                    {
                        var position = posXForces[i].Position;
                        var internalForcesState = posXForces[i].InternalForce;
                        // A gap equal to PointForcePrecision is taken as a jump, not a slope. The
                        // force difference goes in as a point load at the gap's midpoint.
                        if (DoubleEx.IsEqual(position - firstPosition, PointForcePrecision, 1e-10))
                        {
                            var midPosition = (firstPosition + position) / 2;
                            CreatePointImpulseLoads(scriptExecutionContext, inputData, drModel, calcCase, internalForcesState - firstPointForces, member1DAttribute.Member1D, midPosition, actualRegion, group);
                        }
                        else
                        {
                            // Dividing the difference by the segment length gives a rate per unit
                            // length. For example, Vy going from 10 at 0 to 30 at 4 gives 5.
                            var factor = 1 / (position - firstPosition);
                            var internalForceCentimetro = (internalForcesState - firstPointForces).Multiply(factor);
                            if (!DoubleEx.IsZero(internalForceCentimetro.N, 1E-09))
                            {
                                internalForceCentimetro.S3_2D = 0;
                            }
                            if (!DoubleEx.IsZero(internalForceCentimetro.N, 1E-09))
                            {
                                internalForceCentimetro.S2_2D = 0;
                            }
                            // The segment is clipped to the frames. A segment from 0 to 2 with the
                            // begin frame at 0.5 loads only from 0.5 to 2.
                            var startCalcSection = beginFrame != null ? Math.Max(beginFrame.Position, firstPosition) : firstPosition;
                            var endCalcSection = endFrame != null ? Math.Min(endFrame.Position, position) : position;
                            AddInterpolatedForce(scriptExecutionContext, inputData, drModel, calcCase, internalForceCentimetro, member1DAttribute.Member1D, startCalcSection, endCalcSection, group);
                        }
                        firstPosition = position;
                        firstPointForces = internalForcesState;
                    }

                    // The end cases mirror the start ones with the signs swapped: Vy and Mz keep
                    // their sign and N is negated.
                    if (endFrame == null || DoubleEx.IsZero(endFrame.Position))
                    {
                        var ifSPoint = new InternalForce();
                        ifSPoint.Vy = firstPointForces.Vy;
                        ifSPoint.N = -firstPointForces.N;
                        ifSPoint.Mz = firstPointForces.Mz;
                        var interalForce = ifSPoint;
                        CreatePointImpulseLoads(scriptExecutionContext, inputData, drModel, calcCase, interalForce, member1DAttribute.Member1D, firstPosition, actualRegion, group);
                    }

                    else if (DoubleEx.IsLessOrEqual(firstPosition, endFrame.Position, 1e-10))
                    {
                        var ifSPoint = new InternalForce();
                        ifSPoint.Vy = firstPointForces.Vy;
                        ifSPoint.N = -firstPointForces.N;
                        ifSPoint.Mz = firstPointForces.Mz;
                        var internalForce = ifSPoint;
                        CreateLineImpulseLoads(scriptExecutionContext, drModel, calcCase, -1, internalForce, member1DAttribute.Member1D, firstPosition, group, endFrame.SolverData);
                    }
                    else if (posXForces.Count > 1)
                    {
                        var lastPointFoces = posXForces[posXForces.Count - 2];
                        var endInternalForce = InternalForce.Create(firstPosition, lastPointFoces.Position, endFrame.Position, firstPointForces, lastPointFoces.InternalForce);
                        endInternalForce.N *= -1;
                        CreateLineImpulseLoads(scriptExecutionContext, drModel, calcCase, -1, endInternalForce, member1DAttribute.Member1D, endFrame.Position, group, endFrame.SolverData);
                    }
                }
            }
        }
    }
}
