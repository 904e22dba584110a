/*
 * Trims a beam with a plane, optionally rotated by an angle, and updates the geometry around it.
 * It decides which end of the beam the plane trims, records that side in the beam's IsAnyCutBegin
 * or IsAnyCutEnd flag, and moves the edge at that end of each plate onto the plane. It can also
 * create welds from the affected plates, then stretches the beam's internal welds and, for beams
 * with a local model, the axis end point to the plane. A plate outline without exactly four
 * segments, or a second cut on a side already flagged, hands the work to the other ApplyCut
 * overload and returns early; members in a substructure skip the outline check. The rotated plane
 * shapes the plate and weld geometry, while the unrotated plane is used for the axis intersection
 * and is stored as the cut.
 */
using CI.Geometry3D;

using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Intersections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;

using System;
using System.Collections.Generic;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using Vector3 = CI.Geometry3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public partial class CutCommand : ConnectionCommandBase
    {
        /// <summary>
        /// sign matters only when a beam with a local model meets the plane outside its axis
        /// segment; affectedPlates falls back to the plate behind a PlateSurface plane when null.
        /// </summary>
        internal static void ApplyCut(IScriptExecutionContext context, IConnectionModel model, Plane3D plane, IConnectedBeam beam, double rotationAngleDeg, IWeldDataParam weldWebFlangeDataParam, IWeldDataParam weldStiffenerDataParam, CutOrientation orientation, IEnumerable<IPlate> affectedPlates, int sign = 0)
        {
            if (beam.IsMember())
            {
                if (!beam.HasLocalModel())
                    throw new Exception(ConnectionsResources.ErrLocalModelIsNull);
            }

            IDictionary<int, IPlate> plates = beam.Plates;

            //plates which are not rectangular are cut in the general way
            foreach (KeyValuePair<int, IPlate> platePair in plates)
            {
                // For members in a substructure, breaking here skips the four-segment check, so
                // their plates are always cut below.
                if (beam is MemberInSubstructure)
                    break;

                // A plate outlined by, for example, five segments sends the whole cut to the
                // general overload with a null last argument; nothing below runs then, not even
                // the recorded cut.
                if (platePair.Value.Geometry.Outline.Segments.Count != 4)
                {
                    ApplyCut(context, model, plane, beam, rotationAngleDeg, weldWebFlangeDataParam, weldStiffenerDataParam, null);
                    return;
                }
            }

            // Only the first segment of the reference line serves as the axis, and its end points
            // are rewritten near the end of the method.
            ISegment3D centerline = beam.ReferenceLine.Segments[0];

            Vector3D centerlineDirection = new Vector3D(
                centerline.EndPoint.X - centerline.StartPoint.X,
                centerline.EndPoint.Y - centerline.StartPoint.Y,
                centerline.EndPoint.Z - centerline.StartPoint.Z);
            centerlineDirection.Normalize();

            StraightLine normalizedCenterline = beam.GetStraightLine();

            // Both vectors are unit length here, so this is the cosine between the plane normal
            // and the axis; zero means the plane contains the axis direction and cannot trim the
            // beam.
            var cosDirErr = Vector3D.DotProduct(plane.Normal, centerlineDirection);

            if (MathUtils.IsZero(cosDirErr, 1e-9))
                throw new Exception(string.Format(ConnectionsResources.CutIsOrientedToParallelToBeam, beam.Name));

            IPlate affectedPlate = null;

            if (plane is PlateSurface surface)
                affectedPlate = surface.Plate;

            // The rotated plane positions plate edges, new weld offsets and the extended welds;
            // the unrotated plane is still used for the axis intersection and the stored cut.
            var planeOrientationFroPlate = MathUtils.AlmostEqual(rotationAngleDeg, 0, 1e-10) ? plane : plane.Rotate(rotationAngleDeg);

            //Offset of the new weld lines from the surface of the affected plate
            double toleranceMm = 0;

            Vector3 weldOffset = default(Vector3);
            if (affectedPlate != null)
            {
                PlateSurface plateSurface = affectedPlate.CenterPlane;

                Point3D origin = planeOrientationFroPlate.PointOnPlane;
                // The distance from the plate's centre plane to the rotated plane's origin scales
                // that plate's normal; the negated result is the shift applied to new weld
                // reference lines.
                toleranceMm = plateSurface.GetDistance(ref origin);

                Vector3D offsetVec = plateSurface.Normal * toleranceMm;
                weldOffset.DirectionX = -1d * offsetVec.X;
                weldOffset.DirectionY = -1d * offsetVec.Y;
                weldOffset.DirectionZ = -1d * offsetVec.Z;
            }

            if (affectedPlates == null && affectedPlate != null)
                affectedPlates = new[] { affectedPlate };

            // This plane–axis intersection is only read in the local-model branch below.
            Point3D intersection = GeomOperation.Intersect(plane, ref normalizedCenterline);
            GeomOperation.Update(centerline);

            Plane3D endPlane = null;
            bool cutAtEnd;

            if (!beam.HasLocalModel())
            {
                // Without a local model, the side comes from the straight line's own point, not
                // from the plane intersection; equal distances choose the end.
                double distanceToStart = GeomOperation.Subtract(normalizedCenterline.Point.ToIndoPoint3D(), centerline.StartPoint).Magnitude;
                double distanceToEnd = GeomOperation.Subtract(normalizedCenterline.Point.ToIndoPoint3D(), centerline.EndPoint).Magnitude;
                cutAtEnd = MathUtils.IsGreaterOrEqual(distanceToStart, distanceToEnd, 1e-10);

                // A beam without a connection point, or a stub, gets a plane perpendicular to the
                // axis through the line's point instead of the beam's own end plane.
                if (beam.ConnectionPoint == null || beam.BeamType.Equals(BeamType.Stub))
                    endPlane = new Plane3D(normalizedCenterline.Point, normalizedCenterline.Direction);
                else
                    endPlane = beam.GetEndPlane(beam.ConnectionPoint.ToPoint3D());

                // Without a local model, the flag of the side that cutAtEnd chose is set.
                if (cutAtEnd)
                    beam.IsAnyCutEnd = true;
                else
                    beam.IsAnyCutBegin = true;
            }
            else
            {
                Vector3D toStart = intersection - centerline.StartPoint.ToPoint3D();
                Vector3D toEnd = intersection - centerline.EndPoint.ToPoint3D();

                // The test works in the beam's local coordinates, because the box and its front
                // and back faces are in that system.
                CircumscribedBox box = (CircumscribedBox)beam.BoundingBoxInLcs;
                Plane3D beginPlane = box.FrontSurface.GetPlane();
                Plane3D localPlane = beam.LCS.ToLocal(plane);
                // The cut is rejected only if the local plane meets both the front face and the
                // back face inside the box.
                if (GeomOperation.IntersectsInBox(box, beginPlane, localPlane, out _))
                {
                    Plane3D boxEndPlane = box.BackSurface.GetPlane();
                    if (GeomOperation.IntersectsInBox(box, boxEndPlane, localPlane, out _))
                        throw new Exception(ConnectionsResources.ErrCutPlaneCrossesBothBeamEnds);
                }

                // A positive product means the intersection lies outside the axis segment, both
                // vectors pointing the same way. For example, start (0,0,0), end (10,0,0) and
                // intersection (12,0,0) give 12·2 = 24 > 0, so the side comes from sign: a
                // positive value selects the end, zero or a negative value the begin.
                if (MathUtils.IsGreater(Vector3D.DotProduct(toStart, toEnd), 0d, 1e-10))
                {
                    //the cut plane does not cross the beam axis between its end points, the side is given by the sign
                    cutAtEnd = sign > 0;
                }
                else
                {
                    // For start (0,0,0), end (10,0,0) and intersection (7,0,0), the distances are
                    // 7 and 3, so the end is cut; a point exactly midway falls to the begin side.
                    double distanceToStart = GeomOperation.Subtract(intersection.ToIndoPoint3D(), centerline.StartPoint).Magnitude;
                    double distanceToEnd = GeomOperation.Subtract(intersection.ToIndoPoint3D(), centerline.EndPoint).Magnitude;
                    cutAtEnd = MathUtils.IsGreater(distanceToStart, distanceToEnd, 1e-10);
                }

                if (cutAtEnd)
                {
                    // A plane perpendicular to the axis through the chosen end point picks out, in
                    // each plate, the outline edge lying at that end.
                    endPlane = new Plane3D(centerline.EndPoint.ToMediaPoint(), normalizedCenterline.Direction);
                    // A side already cut once is handed to the general overload with this end
                    // plane, and this method stops there.
                    if (beam.IsAnyCutEnd)
                    {
                        ApplyCut(context, model, plane, beam, rotationAngleDeg, weldWebFlangeDataParam, weldStiffenerDataParam, endPlane);
                        return;
                    }

                    beam.IsAnyCutEnd = true;
                }
                else
                {
                    endPlane = new Plane3D(centerline.StartPoint.ToMediaPoint(), normalizedCenterline.Direction);
                    if (beam.IsAnyCutBegin)
                    {
                        ApplyCut(context, model, plane, beam, rotationAngleDeg, weldWebFlangeDataParam, weldStiffenerDataParam, endPlane);
                        return;
                    }

                    beam.IsAnyCutBegin = true;
                }
            }

            List<ISegment3D> cutEdges = new List<ISegment3D>();

            foreach (KeyValuePair<int, IPlate> platePair in plates)
            {
                IPlate plate = platePair.Value;

                // Openings are copied into the region one by one so that some can be dropped after
                // the edge moves.
                Region3D region = new Region3D() { Outline = plate.Geometry.Outline };
                foreach (IPolyLine3D opening in plate.Geometry.Openings)
                    region.AddOpening(opening);

                // For a rectangular plate, the edge found lies in the end plane, and its two
                // neighbours are the long edges running along the beam.
                int cutIndex = GeomOperation.FindSegmentInPlane(region.Outline.Segments, endPlane);
                int previousIndex = GeomOperation.PreviousSegmentIndex(region.Outline, cutIndex);
                int nextIndex = GeomOperation.NextSegmentIndex(region.Outline, cutIndex);
                ISegment3D previousSegment = region.Outline.Segments[previousIndex];
                ISegment3D nextSegment = region.Outline.Segments[nextIndex];

                Vector3D nextDirection = GeomOperation.Subtract(nextSegment.EndPoint, nextSegment.StartPoint).ToMediaVector();
                nextDirection.Normalize();
                // The neighbouring edges are intersected as infinite lines, so they lengthen or
                // shorten until they meet the rotated plane.
                Point3D nextIntersection = GeomOperation.Intersect(planeOrientationFroPlate, nextSegment.StartPoint.ToPoint3D(), nextDirection);

                Vector3D previousDirection = GeomOperation.Subtract(previousSegment.EndPoint, previousSegment.StartPoint).ToMediaVector();
                previousDirection.Normalize();
                Point3D previousIntersection = GeomOperation.Intersect(planeOrientationFroPlate, previousSegment.StartPoint.ToPoint3D(), previousDirection);

                //move the edge at the beam end onto the cut plane
                ISegment3D cutSegment = region.Outline.Segments[cutIndex];
                // The end edge's start point goes to the previous edge's intersection and its end
                // point to the next one's, which keeps the outline closed.
                GeomOperation.CopyCoordinates(previousIntersection, cutSegment.StartPoint);
                GeomOperation.CopyCoordinates(nextIntersection, cutSegment.EndPoint);

                if (region.Openings.Any())
                {
                    // Iterating a snapshot lets openings be removed inside the loop; the break
                    // stops checking an opening once one of its points lies on the outline.
                    foreach (IPolyLine3D opening in region.Openings.ToList())
                    {
                        foreach (ISegment3D segment in opening.Segments)
                        {
                            bool startIntersects = GeomOperation.GetPointPosition(region.Outline, segment.StartPoint, AbsPointPositionTolerance, 0.0001, false) == IntersectionResults.Intersection;
                            bool endIntersects = GeomOperation.GetPointPosition(region.Outline, segment.EndPoint, AbsPointPositionTolerance, 0.0001, false) == IntersectionResults.Intersection;
                            if (startIntersects || endIntersects)
                            {
                                region.Openings.Remove(opening);
                                break;
                            }
                        }
                    }
                }

                if (orientation == CutOrientation.Perpendicular)
                {
                    // Stepping back from the next segment gives the moved end edge, which is
                    // collected so that perpendicular cuts can be squared afterwards.
                    int edgeIndex = GeomOperation.PreviousSegmentIndex(region.Outline, nextIndex);
                    cutEdges.Add(region.Outline.Segments[edgeIndex]);
                }

                //Apart from the web flange weld, stiffener welds are used for stiffening plates
                IWeldDataParam weldDataParam = weldWebFlangeDataParam;
                // The Shading flag is masked off, so a part typed as Stiffener combined with
                // Shading still counts as a stiffener and uses the stiffener weld.
                ConnectionPartType existingPartType = plate.PartType &
                    ~ConnectionPartType.Shading;

                if (existingPartType == ConnectionPartType.Stiffener ||
                    existingPartType == ConnectionPartType.Transversal ||
                    existingPartType == ConnectionPartType.Longitudinal)
                {
                    weldDataParam = weldStiffenerDataParam;
                }

                // Welds are created only for non-auxiliary beams, non-perpendicular cuts, known
                // affected plates and a weld type other than None.
                if (!beam.IsAuxiliary() &&
                    weldDataParam != null &&
                    orientation != CutOrientation.Perpendicular && affectedPlates != null &&
                    WeldTypeCode.None != weldDataParam.WeldType)
                {
                    foreach (IPlate affected in affectedPlates)
                    {
                        IWeld weld = model.Factory.CreateWeld(context, affected, plate, weldDataParam);
                        WeldGeometry geometry = new WeldGeometry();

                        PolyLine3D line = new PolyLine3D();
                        // The weld line is a clone of the moved edge, so later changes to the
                        // plate outline do not move it; the reference line is a copy shifted by
                        // weldOffset.
                        ISegment3D weldSegment = GeomOperation.CloneSegment(region.Outline.Segments[cutIndex]);
                        line.Add(weldSegment);

                        PolyLine3D offsetLine = new PolyLine3D(line);
                        GeomOperation.Move(offsetLine, weldOffset);

                        geometry.ReferenceLine = offsetLine;
                        geometry.WeldLine = line;
                        weld.Geometry = geometry;
                        weld.AttachTo(beam);
                    }
                }

                // Each plate receives its changed region only after its new welds have been built
                // from the moved edge.
                plate.SetModifiedGeometry(region);
            }

            if (orientation == CutOrientation.Perpendicular)
            {
                Plane3D centerPlane = new Plane3D(normalizedCenterline.Point, normalizedCenterline.Direction);
                double minDistance = double.MaxValue;
                IPoint3D nearestPoint = null;
                // Each end point of every collected edge is stored with its distance from a plane
                // through the line's point that is perpendicular to the axis.
                List<Tuple<double, IPoint3D>> edgePoints = new List<Tuple<double, IPoint3D>>(cutEdges.Count * 2);

                foreach (ISegment3D edge in cutEdges)
                {
                    Point3D start = edge.StartPoint.ToPoint3D();
                    double startDistance = centerPlane.GetDistance(ref start);
                    edgePoints.Add(new Tuple<double, IPoint3D>(startDistance, edge.StartPoint));
                    if (minDistance > startDistance)
                    {
                        minDistance = startDistance;
                        nearestPoint = edge.StartPoint;
                    }

                    Point3D end = edge.EndPoint.ToPoint3D();
                    double endDistance = centerPlane.GetDistance(ref end);
                    edgePoints.Add(new Tuple<double, IPoint3D>(endDistance, edge.EndPoint));
                    if (minDistance > endDistance)
                    {
                        minDistance = endDistance;
                        nearestPoint = edge.EndPoint;
                    }
                }

                if (nearestPoint != null)
                {
                    Plane3D perpendicularPlane = new Plane3D(nearestPoint.ToMediaPoint(), normalizedCenterline.Direction);

                    //align all edge points to the nearest one
                    foreach (Tuple<double, IPoint3D> edgePoint in edgePoints)
                    {
                        // With distances 5 and 8, the nearest point is at 5, so the point at 8
                        // moves by (5 − 8) = −3 along the axis and both end up in one
                        // perpendicular plane.
                        Vector3D shift = (minDistance - edgePoint.Item1) * normalizedCenterline.Direction;
                        GeomOperation.Move(edgePoint.Item2, ref shift);
                    }

                    // From here on, the squared perpendicular plane, not the rotated plane, is
                    // what internal welds are extended to.
                    planeOrientationFroPlate = perpendicularPlane;
                }
            }

            IDictionary<int, IWeld> welds = beam.InternalWelds;

            if (beam is MemberInSubstructure memberInSubstructure)
            {
                // For a secondary member A, the side is flipped, which changes which weld points
                // and which axis end are moved below.
                if (memberInSubstructure.IsSecondaryMemberA())
                    cutAtEnd = !cutAtEnd;
            }

            //existing welds are extended to the cut plane
            foreach (KeyValuePair<int, IWeld> weldPair in welds)
            {
                // Only the first segment of each weld line and reference line is extended; both
                // are intersected with the plane as infinite lines.
                ISegment3D lineSegment = weldPair.Value.Geometry.WeldLine.Segments[0];
                Vector3D lineDirection = GeomOperation.Subtract(lineSegment.EndPoint, lineSegment.StartPoint).ToMediaVector();
                lineDirection.Normalize();
                Point3D lineIntersection = GeomOperation.Intersect(planeOrientationFroPlate, lineSegment.StartPoint.ToPoint3D(), lineDirection);

                ISegment3D referenceSegment = weldPair.Value.Geometry.ReferenceLine.Segments[0];
                Vector3D referenceDirection = GeomOperation.Subtract(referenceSegment.EndPoint, referenceSegment.StartPoint).ToMediaVector();
                referenceDirection.Normalize();
                Point3D referenceIntersection = GeomOperation.Intersect(planeOrientationFroPlate, referenceSegment.StartPoint.ToPoint3D(), referenceDirection);

                // When cutAtEnd is true, the start points of both weld lines are moved, otherwise
                // the end points.
                if (cutAtEnd)
                {
                    GeomOperation.CopyCoordinates(lineIntersection, lineSegment.StartPoint);
                    GeomOperation.CopyCoordinates(referenceIntersection, referenceSegment.StartPoint);
                }
                else
                {
                    GeomOperation.CopyCoordinates(lineIntersection, lineSegment.EndPoint);
                    GeomOperation.CopyCoordinates(referenceIntersection, referenceSegment.EndPoint);
                }
            }

            if (beam.HasLocalModel())
            {
                // The axis point is where the beam's end plane at the chosen end meets the
                // straight line; it replaces the start point when cutAtEnd is true, otherwise the
                // end point, before the local model is refreshed.
                Point3D axisPoint = GeomOperation.Intersect(beam.GetEndPlane(endPlane.PointOnPlane), ref normalizedCenterline);
                if (cutAtEnd)
                    GeomOperation.CopyCoordinates(axisPoint, centerline.StartPoint);
                else
                    GeomOperation.CopyCoordinates(axisPoint, centerline.EndPoint);

                beam.UpdateLocalModel();
            }

            IList<ICut> cuts = beam.Cuts;
            Cut cut = new Cut();
            // The unrotated plane is stored as the cut, whatever rotation or squaring was applied
            // to the geometry.
            cut.CuttingPlane = plane;
            cuts.Add(cut);
        }
    }
}
