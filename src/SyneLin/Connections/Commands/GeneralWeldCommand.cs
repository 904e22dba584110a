/*
 * Turns a general weld request into weld objects for a connection model. Execute checks the
 * parameter and the combination of plates and members, then takes one of three routes. With an
 * edge plate it builds one weld per chosen edge index, or welds along all cross-section plates of
 * the surface member. Without one it hands the member edge to
 * GeneralWeldCommand2.CollectEdgeWelds. GetSegment maps a flat 0-based edge index onto the plate's
 * outline and then its openings, and Execute calls it for each chosen edge.
 */
using CI.Geometry3D;
using PrideZa.Diagnostics;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
    [Guid("48EAAD94-B6F8-4102-A466-3C32DB68B329")]
    public class GeneralWeldCommand : ConnectionCommandBase
    {
        public GeneralWeldCommand()
        {
        }

        /// <inheritdoc/>
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // Returns the list built by Execute, or null when the requested weld type is NONE.
            return Execute(context, param, model);         
        }

        public static IList<IWeld> Execute(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            if (param is not IGeneralWeldParam generalWeldParam)
            {
                throw new ArgumentException(StringResources.InvalidCommandParameter);
            }

            // A null Weld does not stop here, and only a weld set to NONE ends the command early.
            if (generalWeldParam.Weld != null && generalWeldParam.Weld.WeldType == WeldTypeCode.NONE)
            {
                return null;
            }

            IPlate plateWeldAlongLine = generalWeldParam.WeldedPlateEdge;
            IPlate plateWeldBetweenPlates = generalWeldParam.WeldedPlateSurface;
            IConnectedBeam bmemberId2 = generalWeldParam.WeldedMemberEdge;
            IConnectedBeam bmemberId1 = generalWeldParam.WeldedMemberSurface;

            // Runs before any other check, so a member pair this helper rejects fails before the
            // plate rules below.
            ConnectedBeamTools.CheckMembersToSubmember(bmemberId2, bmemberId1);

            // With no surface plate the weld can only go onto a connectable surface member. This
            // is also why, further down, the else branch of the per-edge loop always has a surface
            // plate.
            if (plateWeldBetweenPlates == null)
            {
                if (bmemberId1 == null || !bmemberId1.CanBeConnected())
                {
                    throw new ArgumentException(StringResources.Combination2PlatesNotPossible);
                }
            }

            // The weld needs an edge to run along, from either an edge plate or an edge member.
            if (plateWeldAlongLine == null && bmemberId2 == null)
            {
                throw new ArgumentException(StringResources.Combination2PlatesNotPossible);
            }

            if (bmemberId2 != null && bmemberId1 == bmemberId2)
            {
                throw new ArgumentException(StringResources.MembersCannotBeTheSame);
            }

            ILineSegment3D segment1 = null;
            if (plateWeldAlongLine != null)
            {
                IList<IWeld> welds = null;
                // WeldedEdgeIndexes are 1-based, so index 1 becomes segment 0 and index 0 becomes
                // -1.
                var ids = generalWeldParam.WeldedEdgeIndexes.Select(c => c - 1).ToArray();


                if (generalWeldParam.WeldedEdgeIndexes.Count() == 1)
                {
                    // A single index of 0 means the whole profile: the weld is laid along every
                    // plate of the surface member's cross-section. If an edge member is also
                    // given, or there is no surface member, the command returns null.
                    if (ids[0] == -1)
                    {
                        if (bmemberId2 == null && bmemberId1 != null)
                        {
                            welds = GeneralWeldCommand2.CreateWeldsAlongPlates(context, model, generalWeldParam.Weld, bmemberId1.CrossSectionCalcData.Plates, plateWeldAlongLine);
                        }
                        return welds;
                    }
                }

                welds = new List<IWeld>(ids.Length);
                foreach (var part in ids)
                {
                    // Apart from that single whole-profile case, an index of 0 or below is
                    // rejected.
                    if (part < 0)
                    {
                        throw new ArgumentException(StringResources.SegmentsOfPlateNotFound);
                    }
                    // GetSegment returns null for an index past all outline and opening segments,
                    // and for a non-line segment.
                    segment1 = GetSegment(plateWeldAlongLine, part);
                    if (segment1 == null)
                    {
                        throw new ArgumentException(StringResources.SegmentsOfPlateNotFound);
                    }

                    IWeld w;
                    // A plate edge welded to a connectable member gets a split weld, one for each
                    // edge.
                    if (plateWeldBetweenPlates == null && bmemberId1 != null && bmemberId1.CanBeConnected())
                    {
                        var weld1 = GeneralWeldCommand2.CreateSplitWeld(context, model, bmemberId1, plateWeldAlongLine, segment1, generalWeldParam.Weld);
                        welds.Add(weld1);
                    }
                    else
                    {
                        if (plateWeldAlongLine.Id == plateWeldBetweenPlates.Id)
                        {
                            throw new ArgumentException(StringResources.PlatesCannotBeTheSame);
                        }

                        if (plateWeldBetweenPlates != null && segment1 != null)
                        {
                            // The edge must lie in the surface plate's plane, so its angle to the
                            // plate's local Z axis must be 90 degrees within 1 degree. For
                            // example, 1 degree converts to about 0.01745 radians.
                            var angle = 1;
                            var convertedAngle = angle * Math.PI / 180;
                            var angle90 = Math.PI / 2;
                            if (!MathUtils.AreEqual(Math.Abs(AngleUtils.BetweenVectors(GeomOperation.Subtract((CI.Geometry3D.Point3D)segment1.EndPoint, (CI.Geometry3D.Point3D)segment1.StartPoint),
                                GeomOperation.Normalize(plateWeldBetweenPlates.LCS.AxisZ))), angle90, convertedAngle))
                            {
                                throw new ArgumentException(StringResources.WeldItemIsNotPerpendicularToPlate);
                            }
                        }

                        // EdgeToEdge welds only the stretch where the two plate edges overlap.
                        // Every other placement goes to GeneralWeldCommand2.CreateWeld.
                        var platformIsSelected = generalWeldParam.WeldPlacement == GeneralWeldPlacement.EdgeToEdge;
                        if (platformIsSelected)
                        {
                            // SurfaceEdgeInx is 1-based and must match the first item of one of
                            // the plate's segments before it is turned into a 0-based position.
                            var segmentOfProfileIsOutside =
                                !PlateTools.GetSegments(plateWeldBetweenPlates).Any(s => s.Item1 == generalWeldParam.SurfaceEdgeInx);
                            if (segmentOfProfileIsOutside)
                            {
                                throw new ArgumentException(StringResources.SegmentsOfPlateNotFound);
                            }

                            var transversalSegmentPosition = generalWeldParam.SurfaceEdgeInx - 1;
                            var segmentOfProfile = GetSegment(plateWeldBetweenPlates, transversalSegmentPosition);
                            var stlw1 = segmentOfProfile.AsStraightLine();
                            var stlw2 = segment1.AsStraightLine();
                            // Parallel edges would make the planes below never meet the weld line,
                            // so they are rejected when the angle between them is zero within
                            // 1e-6.
                            var IsParallelWeldSelection = MathUtils.IsZero(AngleUtils.BetweenLines(stlw1.Direction, stlw2.Direction), 1e-6);
                            if (IsParallelWeldSelection)
                            {
                                throw new ArgumentException(StringResources.ParallelWeldSelection);
                            }

                            // The plane's normal is the surface edge's direction. Placing it first
                            // at the edge's start and then at its end, and cutting the weld line
                            // each time, projects both ends of the surface edge onto the weld
                            // line.
                            var plane = new Plane3D(
                                segmentOfProfile.StartPoint.ToMediaPoint(), stlw1.Direction);
                            var p1 = plane.Intersection(ref stlw2);
                            plane.PointOnPlane = segmentOfProfile.EndPoint.AsPoint3D();
                            var p2 = plane.Intersection(ref stlw2);

                            var weldStart = segment1.StartPoint.AsPoint3D();
                            var weldEnd = segment1.EndPoint.AsPoint3D();
                            var weldVector = weldEnd - weldStart;

                            // The clamp below reads these results as positions along the weld
                            // segment, with 0 at its start and 1 at its end.
                            var dist0 = Point3DTools.DistanceFromPointToPoint(ref weldStart, ref weldEnd, ref p1);
                            var dist1 = Point3DTools.DistanceFromPointToPoint(ref weldStart, ref weldEnd, ref p2);

                            // The overlap is clamped to the weld segment. For example, projections
                            // at 0.2 and 1.3 give l0 = 0.2 and l1 = 1 under these expressions,
                            // since l0 takes the smaller value and l1 the larger.
                            var l0 = Math.Max(0, Math.Min(dist0, dist1));
                            var l1 = Math.Min(1, Math.Max(dist0, dist1));

                            // Scaling the full weld vector by l0 and l1 gives the ends of the
                            // overlapping part on the weld line.
                            var weldP1 = stlw2.Point + l0 * weldVector;
                            var weldP2 = stlw2.Point + l1 * weldVector;

                            // The plane keeps the surface-edge normal, so moving it through each
                            // overlap end and cutting the surface edge line gives the matching
                            // points on the surface edge.
                            plane.PointOnPlane = weldP1;
                            var edgeP1 = plane.Intersection(ref stlw1);

                            plane.PointOnPlane = weldP2;
                            var edgeP2 = plane.Intersection(ref stlw1);

                            // Throat holds the overlap on the edge plate and Volume holds the
                            // matching stretch of the surface edge, each as a one-segment
                            // polyline.
                            w = model.Welds.CreateWeld(context, plateWeldBetweenPlates, plateWeldAlongLine, generalWeldParam.Weld);
                            var weldGeometry = new WeldGeometry();
                            var polyline1 = new PolyLine3D();
                            polyline1.Add(new LineSegment3D(weldP1.AsPoint(), weldP2.AsPoint()));
                            var polyline2 = new PolyLine3D();
                            polyline2.Add(new LineSegment3D(edgeP1.AsPoint(), edgeP2.AsPoint()));
                            weldGeometry.Volume = polyline2;
                            weldGeometry.Throat = polyline1;
                            w.Geometry = weldGeometry;
                            w.Placement = WeldLinePlacemet.InterruptedAndAlternate;
                        }
                        else
                        {
                            w = GeneralWeldCommand2.CreateWeld(context, model, generalWeldParam, plateWeldAlongLine, plateWeldBetweenPlates, segment1);
                        }

                        welds.Add(w);
                    }
                }
                
                // Holds one weld per index, in the order the indexes were given.
                return welds;
            }

            // This point is reached only without an edge plate, so the edge member given instead
            // is welded to the surface plate, which must exist.
            if (plateWeldBetweenPlates == null)
            {
                throw new ArgumentException(StringResources.MembersCannotBeTheSame);
            }

            return GeneralWeldCommand2.CollectEdgeWelds(context, model, bmemberId2, bmemberId1, plateWeldBetweenPlates, generalWeldParam);
        }

        /// <summary>
        /// Gets segment of IPlate
        /// </summary>
        /// <param name="plate"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static ILineSegment3D GetSegment(IPlate plate, int id)
        {
            // Indexes run through the outline first and then through each opening in order. For
            // example, with 4 outline segments and openings of 3 and 5 segments, id 6 becomes 2
            // and picks segment 2 of the first opening. Id 9 becomes 5, then 2, and picks segment
            // 2 of the second opening.
            ILineSegment3D s = null;
            if (id < plate.Region.Outline.Count)
            {
                // id is from the outline of the plate
                s = plate.Region.Outline[id] as ILineSegment3D;
            }
            else
            {
                // id is from the openings of the plate
                id -= plate.Region.Outline.Count;
                // If the index is past every opening segment, the loop ends and s stays null.
                for (int i = 0; i < plate.Region.Openings.Count; ++i)
                {
                    IPolyLine3D polyline3D = plate.Region.Openings[i];
                    if (id < polyline3D.Count)
                    {
                        // The as cast yields null when the item is not a line segment, for example
                        // an arc.
                        s = polyline3D[id] as ILineSegment3D;
                        break;
                    }
                    else
                    {
                        id -= polyline3D.Count;
                    }
                }
            }

            return s;
        }
    }
}
