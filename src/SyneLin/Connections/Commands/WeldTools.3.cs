/*
 * Decides, for one weld between two parts, whether its geometry should be adjusted directly,
 * whether replacement end points should be queued on a shared stack of update parameters, or
 * whether the weld should be pushed onto a stack for later handling. When either plate is a
 * connected beam, the method only refits gusset welds and aligns the weld line's direction, then
 * returns. For two plates, it screens out unbolted plates, beam-owned half-length tube welds,
 * welds that already match an edge, and tube welds. For other welds it searches the second plate's
 * contour for straight edges parallel to the weld, then clips or projects each match to get new
 * end points. The stacks are concurrent and are the only results besides direct edits to the weld.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Singletons;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
    public static partial class WeldTools
    {
        /// <summary>
        /// Item1 of the tuple is the owning connection part and may be null, which opens an extra
        /// branch in the edge search; Item2 is the weld and is changed in place on several paths.
        /// notFindedDefaultWelds and weldParamsToChange are appended to and never read here.
        /// boundingBoxesDictionary is keyed by the first plate's BaseId and is only read.
        /// isApply_UseGussetBendingToWeldAxis only affects which parallel edges become updates.
        /// </summary>
        private static void ComputeWeldUpdates(
            Tuple<ICompoundConnectionPart, IWeld> connectionPartWeldTuple,
            ConcurrentStack<Tuple<ICompoundConnectionPart, IWeld>> notFindedDefaultWelds,
            ConcurrentStack<Tuple<ICompoundConnectionPart, WeldUpdateParam>> weldParamsToChange,
            Dictionary<int, PlateWeldGroup> boundingBoxesDictionary,
            bool isApply_UseGussetBendingToWeldAxis = false)
        {
            PlateWeldGroup plateWeldGroup = default;
            // The collector's WeldStack is the caller's notFindedDefaultWelds instance, so every
            // push through the collector is visible to the caller.
            var collector = new WeldStackCollector();
            collector.WeldStack = notFindedDefaultWelds;

            IWeld weld = connectionPartWeldTuple.Item2;
            // Plates must hold at least two entries; both casts give null when an entry is not a
            // connected beam, which routes the weld to the plate-to-plate path below.
            IConnectedBeam mainBeam = weld.Plates[0] as IConnectedBeam;
            IConnectedBeam secondBeam = weld.Plates[1] as IConnectedBeam;

            // Beam path: taken if either side is a connected beam; it always ends at the return
            // below and never pushes or queues anything.
            if (mainBeam != null || secondBeam != null)
            {
                // Only the first segment of EdgeLine and of WeldLine is read on this path.
                ISegment3D line = weld.Geometry.EdgeLine[0];
                ISegment3D secondLine = weld.Geometry.WeldLine[0];

                if (secondBeam != null)
                {
                    if (secondBeam.IsBoltedPlate())
                    {
                        var plate = weld.Plates[0] as IPlate;

                        if (plate != null)
                        {
                            //is Gusset to 2 beams ? 
                            if (plate.PlateRole == PlateRole.Gusset)
                            {
                                IGussetParam gussetParam = plate.PlateParam as IGussetParam;
                                // The gusset refit runs only for a centred, bent gusset; returning
                                // here also skips the direction alignment further down.
                                if (
                                    gussetParam == null
                                    || gussetParam.GussetPosition != PositionCode.Center
                                    || gussetParam.BendingCode == BendingCode.NotBend)
                                {
                                    return;
                                }

                                Vector3D lineDirection = (line as ILineSegment3D).ToVector3D();
                                // Candidate gusset edges are the outline segments parallel to the
                                // weld's edge line; with none, the weld is left unchanged.
                                List<ILineSegment3D> connectedEdges = plate.Contour.Outline.Segments.GetParallelSegments(lineDirection);

                                if (connectedEdges.Count == 0)
                                {
                                    return;
                                }

                                // The edge whose segment is nearest the edge line's start point is
                                // used.
                                ILineSegment3D edge = connectedEdges.GetClosestSegment(line.StartPoint.ToPoint3D());

                                // A plane through the gusset edge's start, normal to the edge
                                // line, meets the edge line at the point level with that start.
                                // Example: edge line from (0,0,0) to (10,0,0) and gusset edge
                                // starting at (2,1,0) give the point (2,0,0) at distance 1, so the
                                // weld is left unchanged.
                                Plane3D projectonPlane = new Plane3D();
                                projectonPlane.PointOnPlane = edge.StartPoint.ToPoint3D();
                                projectonPlane.NormalVector = lineDirection;
                                IPoint3D secondPoint = projectonPlane.GetIntersection(line as ILineSegment3D).ToIPoint3D();
                                if (!Math.Abs(edge.StartPoint.DistanceTo(secondPoint)).IsZero(1E-09))
                                {
                                    return;
                                }

                                // The gusset edge becomes the weld's new edge line.
                                var weldLine = new PolyLine3D();
                                weldLine.Add(edge);
                                weld.Geometry.EdgeLine = weldLine;

                                Vector3D edgeDirection = edge.ToVector3D();
                                // Planes normal to the gusset edge through its two ends cut the
                                // old weld line, so the new weld line spans the same stretch as
                                // the edge. Example: edge from x=2 to x=8 gives a weld segment
                                // from x=2 to x=8 on the old weld line's carrier.
                                Plane3D startPlane = new Plane3D();
                                startPlane.PointOnPlane = edge.StartPoint.ToPoint3D();
                                startPlane.NormalVector = edgeDirection;

                                Plane3D endPlane = new Plane3D();
                                endPlane.PointOnPlane = edge.EndPoint.ToPoint3D();
                                endPlane.NormalVector = edgeDirection;

                                IPoint3D startPoint = startPlane.GetIntersection(secondLine as ILineSegment3D).ToIPoint3D();
                                IPoint3D endPoint = endPlane.GetIntersection(secondLine as ILineSegment3D).ToIPoint3D();
                                LineSegment3D newWeldSegment = new LineSegment3D(startPoint, endPoint);
                                var newWeldLine = new PolyLine3D();
                                newWeldLine.Add(newWeldSegment);
                                weld.Geometry.WeldLine = newWeldLine;
                            }
                        }
                    }
                }

                // The directions come from the first segments read at the start of this branch,
                // even if the gusset step replaced the lines, while the reversal applies to the
                // current WeldLine. Example: edge (0,0,0)→(10,0,0) and weld (10,0,1)→(0,0,1) give
                // a dot product of -1, so the weld line is reversed to run with the edge.
                Vector3D edgeLineDirection = line.EndPoint.ToPoint3D() - line.StartPoint.ToPoint3D();
                Vector3D weldLineDirection = secondLine.EndPoint.ToPoint3D() - secondLine.StartPoint.ToPoint3D();
                edgeLineDirection.Normalize();
                weldLineDirection.Normalize();
                if (Vector3D.DotProduct(edgeLineDirection, weldLineDirection) < 0d)
                {
                    weld.Geometry.WeldLine = weld.Geometry.WeldLine.GetReversed();
                }

                return;
            }

            // Plate path: both entries must be plates, otherwise nothing is pushed or queued.
            IPlate plate1 = weld.Plates[0] as IPlate;
            collector.Plate = weld.Plates[1] as IPlate;
            if (plate1 == null || collector.Plate == null)
            {
                return;
            }

            // If either plate does not report IsBoltedPlate, the weld goes to the stack unchanged
            // and no update parameters are made.
            if (!plate1.IsBoltedPlate() || !collector.Plate.IsBoltedPlate())
            {
                collector.WeldStack.Push(Tuple.Create(connectionPartWeldTuple.Item1, weld));
                return;
            }

            // The plates' owning compound parts are checked for beams; beam1 and beam2 stay in use
            // below to pick which edges yield updates.
            ICompoundConnectionPart plateConnPart1 = plate1.CompoundConnectionPart;
            ICompoundConnectionPart plateConnPart2 = collector.Plate.CompoundConnectionPart;
            var beam1 = plateConnPart1 as IConnectedBeam;
            var beam2 = plateConnPart2 as IConnectedBeam;
            if (beam1 != null && beam2 != null)
            {
                // When both owning beams are bolted and the weld is TubeHalfLength, the weld is
                // moved onto beam1 and its intersections are pushed against the second plate; no
                // further checks run.
                if (beam1.IsBoltedPlate() && beam2.IsBoltedPlate()
                    && weld.FilletWeldType == WeldLinePlacemet.TubeHalfLength)
                {
                    ReplaceWeldPlate(weld, beam1);
                    PushWeldIntersections(collector.Plate, weld, connectionPartWeldTuple, collector.WeldStack);
                    CollectIntersectingWelds(collector.Plate, weld, connectionPartWeldTuple, collector.WeldStack);
                    return;
                }
            }

            // Set when some outline segment of the first plate contains both ends of the first
            // edge segment within 1e-10. The loop does not stop early, and a later segment never
            // clears the flag. It is read later as the fallback when clipping gives no shape.
            bool isCorrectlyUpdateWelding1Beam = false;
            if (beam1 != null)
            {
                if (beam1.IsBoltedPlate() && plate1 != null && collector.Plate != null)
                {
                    if (weld.FilletWeldType == WeldLinePlacemet.TubeHalfLength)
                    {
                        ISegment3D edgeSegment = weld.Geometry.EdgeLine[0];
                        foreach (var segment in plate1.Contour.Outline.Segments)
                        {
                            double p = 0d, q = 0d;
                            bool firstInside = GeomOperation.IsPointOnSegment(segment, edgeSegment.StartPoint, ref p, 1E-10, 1E-10, true);
                            bool secondInSide = GeomOperation.IsPointOnSegment(segment, edgeSegment.EndPoint, ref q, 1E-10, 1E-10, true);
                            if (firstInside & secondInSide)
                            {
                                isCorrectlyUpdateWelding1Beam = true;
                            }
                        }
                    }
                }
            }

            // Without a group for the first plate's BaseId this early-exit check is skipped.
            if (boundingBoxesDictionary.TryGetValue(plate1.BaseId, out plateWeldGroup))
            {
                IPolyLine3D weldPointsLine = weld.Geometry.EdgeLine;
                Point3D firstEdgePoint = weldPointsLine.Segments.First().StartPoint.ToPoint3D();
                Point3D lastEdgePoint = weldPointsLine.Segments.Last().EndPoint.ToPoint3D();

                // The first and last edge points are projected onto the group's plane before
                // testing them against its boundary.
                Point3D firstWeldPoint = plateWeldGroup.Plane.GetProjectedPoint(firstEdgePoint);
                Point3D secondWeldPoint = plateWeldGroup.Plane.GetProjectedPoint(lastEdgePoint);

                if (plateWeldGroup.Boundary.GetPointPosition(firstWeldPoint) != -1
                    && plateWeldGroup.Boundary.GetPointPosition(secondWeldPoint) != -1)
                {
                    IPolyLine3D weldLine = weld.Geometry.WeldLine;
                    IPoint3D weldStart = weldLine[0].StartPoint;
                    IPoint3D weldEnd = weldLine[0].EndPoint;
                    double weldLength = GeomOperation.GetLength(weldLine[0]);

                    // If some second-plate outline segment has the weld line's end points, in
                    // either order, and the same length within 1e-6, the weld already fits that
                    // edge and the method returns without pushing or queuing.
                    foreach (var segment in collector.Plate.Contour.Outline.Segments)
                    {
                        bool matchesSegment =
                            (collector.IsWithinPlateTolerance(segment.StartPoint, weldStart)
                             && collector.IsWithinPlateTolerance(segment.EndPoint, weldEnd))
                            || (collector.IsWithinPlateTolerance(segment.StartPoint, weldEnd)
                                && collector.IsWithinPlateTolerance(segment.EndPoint, weldStart));
                        double segmentLength = GeomOperation.GetLength(segment);
                        bool sameLength = weldLength.IsEqual(segmentLength, 1E-06);
                        if (matchesSegment & sameLength)
                        {
                            return;
                        }
                    }
                }
            }

            // Tube welds: the two plate outlines are intersected as polygons, and each
            // intersection line becomes a queued update.
            if (weld.FilletWeldType == WeldLinePlacemet.Tube)
            {
                Polygon3D p1 = plate1.Contour.Outline.ToPolygon3D();
                Polygon3D p2 = collector.Plate.Contour.Outline.ToPolygon3D();
                List<Line3D> intersections2 = p1.Intersect(p2);

                if (intersections2.Count == 1)
                {
                    // Weld end points are converted so they can be compared with the intersection
                    // line's end points under FineTolerance.
                    Point3D nPoint = weld.Geometry.WeldLine[0].StartPoint.ToMediaPoint();
                    Point3D nPoint2 = weld.Geometry.WeldLine[0].EndPoint.ToMediaPoint();

                    // When the single intersection line runs between the weld line's start and end
                    // points, in either direction, the weld is left as is.
                    if (
                        (intersections2[0].P1.IsEqual(nPoint, FineTolerance) && intersections2[0].P2.IsEqual(nPoint2, FineTolerance))
                        || (intersections2[0].P2.IsEqual(nPoint, FineTolerance) && intersections2[0].P1.IsEqual(nPoint2, FineTolerance))
                    )
                    {
                        return;
                    }
                }

                // Each intersection line gives one update with no web intersection line. The weld
                // is then pushed once even when the list is empty, so a tube weld with no
                // intersections reaches the stack without any update.
                foreach (var nLine in intersections2)
                {
                    var weldUpdate = new WeldUpdateParam
                    {
                        Weld = weld,
                        WebIntersectionLine = null,
                        Point1 = nLine.P1,
                        Point2 = nLine.P2
                    };
                    weldParamsToChange.Push(Tuple.Create(connectionPartWeldTuple.Item1, weldUpdate));
                }

                collector.WeldStack.Push(Tuple.Create(connectionPartWeldTuple.Item1, weld));
                return;
            }

            // The rest of the method needs a weld line made of exactly one straight segment.
            if (weld.Geometry.WeldLine.Count != 1 || !(weld.Geometry.WeldLine[0] is ILineSegment3D))
            {
                return;
            }

            Point3D weldPoint1 = weld.Geometry.WeldLine[0].StartPoint.ToPoint3D();
            Point3D weldPoint2 = weld.Geometry.WeldLine[0].EndPoint.ToPoint3D();
            // direction keeps the full weld length, which later serves as the width to compare new
            // lengths against; conDirection is its unit copy for angle tests.
            Vector3D direction = (weldPoint2 - weldPoint1);
            Vector3D conDirection = direction;
            conDirection.Normalize();

            IEnumerable<ISegment3D> plateGeometrySegments = collector.Plate.Contour.GetCrvSegments();
            // webIntersection records whether any contour edge produced a candidate update.
            // isCorrectlyUpdatedWebIntersection is shared by the later loop and passed by ref to
            // CollectWeldUpdates, so the weld is pushed to the stack only on the first accepted
            // update.
            bool webIntersection = false;
            bool isCorrectlyUpdatedWebIntersection = false;
            var weldUpdateParams = new List<WeldUpdateParam>();
            foreach (var geometrySegment in plateGeometrySegments)
            {
                // Curved contour segments never yield a web intersection.
                if (!(geometrySegment is ILineSegment3D))
                {
                    continue;
                }

                // Only edges whose dot product with the unit weld direction has magnitude 1 within
                // 1e-6 go on; the sign of cosAngle then tells whether the edge runs with or
                // against the weld.
                Vector3D conSegment = geometrySegment.ToVector3D();
                double cosAngle = Vector3D.DotProduct(conDirection, conSegment);
                if (!Math.Abs(cosAngle).IsEqual(1d, 1E-06))
                {
                    continue;
                }

                Point3D segmentStart, segmentEnd;
                // An opposed edge is read end to start, so segmentStart and segmentEnd always run
                // the same way as the weld.
                if (cosAngle > 0d)
                {
                    segmentStart = geometrySegment.StartPoint.ToPoint3D();
                    segmentEnd = geometrySegment.EndPoint.ToPoint3D();
                }
                else
                {
                    segmentEnd = geometrySegment.StartPoint.ToPoint3D();
                    segmentStart = geometrySegment.EndPoint.ToPoint3D();
                }

                var segmentLine = new StraightLine(ref segmentStart, ref segmentEnd);
                // Edges whose carrier line lies more than GapTolerance from the weld's start point
                // are skipped.
                if (GeomOperation.Distance(ref segmentLine, ref weldPoint1).IsGreater(GapTolerance, 1E-10))
                {
                    continue;
                }

                // The positions of the edge ends along the weld from weldPoint1 to weldPoint2 are
                // tested against the 0 to 1 range further down.
                double startPosition = GeomOperation.GetRelativePosition(ref weldPoint1, ref weldPoint2, ref segmentStart);
                double endPosition = GeomOperation.GetRelativePosition(ref weldPoint1, ref weldPoint2, ref segmentEnd);
                CI.Geometry3D.Vector3D segmentVector = geometrySegment.ToVector3D().ToGeomVector();
                CI.Geometry3D.Vector3D weldVector = (weldPoint2 - weldPoint1).ToGeomVector();
                // For a parallel edge longer than the weld, the weld's edge segment is projected
                // onto the weld axis. The overlap with the weld runs from max(0, smaller
                // projection) to min(weld length, larger projection). Example: weld length 10 and
                // edge projections 2 and 12 give an overlap from 2 to 10. A nonzero overlap with
                // both edge ends on or inside the first plate's outline ends the method, and
                // parameters already gathered in the local list are dropped.
                if (segmentVector.IsParallel(weldVector, 1E-06))
                {
                    double segmentLength = GeomOperation.GetLength(geometrySegment);
                    if (GeomOperation.GetLength(weld.Geometry.WeldLine[0]).IsLesser(segmentLength, 1E-10))
                    {
                        ILineSegment3D edgeSegment = weld.Geometry.EdgeLine[0] as ILineSegment3D;
                        IPoint3D edgeStart = edgeSegment.StartPoint;
                        IPoint3D edgeEnd = edgeSegment.EndPoint;
                        ILineSegment3D weldSegment = weld.Geometry.WeldLine[0] as ILineSegment3D;
                        IPoint3D weldStart = weldSegment.StartPoint;
                        CI.Geometry3D.Vector3D weldAxis = (CI.Geometry3D.Point3D)weldSegment.EndPoint - (CI.Geometry3D.Point3D)weldStart;
                        CI.Geometry3D.Vector3D weldAxisUnit = GeomOperation.Normalize(ref weldAxis);
                        CI.Geometry3D.Vector3D toEdgeStart = (CI.Geometry3D.Point3D)edgeStart - (CI.Geometry3D.Point3D)weldStart;
                        CI.Geometry3D.Vector3D toEdgeEnd = (CI.Geometry3D.Point3D)edgeEnd - (CI.Geometry3D.Point3D)weldStart;
                        double weldProjection = GeomOperation.DotProduct(weldAxisUnit, weldAxis);
                        double edgeStartProjection = GeomOperation.DotProduct(weldAxisUnit, toEdgeStart);
                        double edgeEndProjection = GeomOperation.DotProduct(weldAxisUnit, toEdgeEnd);
                        double overlapStart = Math.Max(0d, Math.Min(edgeStartProjection, edgeEndProjection));
                        double overlapEnd = Math.Min(weldProjection, Math.Max(edgeStartProjection, edgeEndProjection));
                        if (!overlapStart.IsEqual(overlapEnd, 1E-05))
                        {
                            IntersectionResults startLocation = GeomOperation.GetPointLocation(plate1.Contour.Outline, edgeStart, 1E-05, 0.0001, false);
                            IntersectionResults endLocation = GeomOperation.GetPointLocation(plate1.Contour.Outline, edgeEnd, 1E-05, 0.0001, false);
                            bool startInside = startLocation != IntersectionResults.NoIntersection && startLocation != IntersectionResults.Undefined;
                            bool endInside = endLocation != IntersectionResults.NoIntersection && endLocation != IntersectionResults.Undefined;
                            if (startInside & endInside)
                            {
                                return;
                            }
                        }
                    }
                }

                // beam1Condition holds only when the second part is not a beam and the first part
                // is a bolted beam; beam2Condition needs both the flag argument and WebPlacement.
                bool beam1Condition = beam2 == null && (beam1 != null && beam1.IsBoltedPlate());
                bool isWithinWeld = GeomOperation.IsBetween(0d, 1d, startPosition, 1E-06)
                                    && GeomOperation.IsBetween(0d, 1d, endPosition, 1E-06);
                bool beam2Condition = isApply_UseGussetBendingToWeldAxis && weld.WebPlacement;

                // An edge lying wholly within the weld span gives an update spanning the edge's
                // own ends. EdgeSegment is set on the weld at once, so with several matching edges
                // the last one is kept.
                if (isWithinWeld)
                {
                    webIntersection = true;
                    var weldUpdate = new WeldUpdateParam
                    {
                        Weld = weld,
                        WebIntersectionLine = geometrySegment,
                        Point1 = segmentStart,
                        Point2 = segmentEnd
                    };
                    weld.Geometry.EdgeSegment = geometrySegment;
                    weldUpdateParams.Add(weldUpdate);
                }
                else if (beam1Condition | beam2Condition)
                {
                    webIntersection = true;
                    var weldUpdate = new WeldUpdateParam
                    {
                        Weld = weld,
                        WebIntersectionLine = geometrySegment,
                        Point1 = weldPoint1,
                        Point2 = weldPoint2
                    };
                    weld.Geometry.EdgeSegment = geometrySegment;
                    weldUpdateParams.Add(weldUpdate);
                }
                else if (connectionPartWeldTuple.Item1 == null)
                {
                    if (weld.WebPlacement)
                    {
                        webIntersection = true;
                        var weldUpdate = new WeldUpdateParam
                        {
                            Weld = weld,
                            WebIntersectionLine = geometrySegment,
                            Point1 = segmentStart,
                            Point2 = segmentEnd
                        };
                        weld.Geometry.EdgeSegment = geometrySegment;
                        weldUpdateParams.Add(weldUpdate);
                    }
                }
            }

            // No parallel edge qualified, so the weld goes to the stack unchanged.
            if (!webIntersection)
            {
                collector.WeldStack.Push(Tuple.Create(connectionPartWeldTuple.Item1, weld));
                return;
            }

            // The first plate's 2D region is the clip boundary for the projected weld points.
            IRegion2D plateRegion = PlateTools.GetPlateRegion2D(plate1);
            double width = direction.Length;
            // The start and end shifts move points from the edge onto the weld line; the negated
            // copies move them back.
            Vector3D startShift = weld.GetWeldShift(true);
            Vector3D endShift = weld.GetWeldShift(false);
            Vector3D startShiftBack = startShift;
            startShiftBack.Negate();
            Vector3D endShiftBack = endShift;
            endShiftBack.Negate();
            // At the end, welds in notDefaultWelds but not in fixedWelds are pushed. Every tuple
            // added holds the same part and weld, so a single fixed entry suppresses the push, and
            // otherwise Except pushes that pair only once.
            var notDefaultWelds = new List<(ICompoundConnectionPart, IWeld)>();
            var fixedWelds = new List<(ICompoundConnectionPart, IWeld)>();

            foreach (var weldParam in weldUpdateParams)
            {
                Point3D point = weldParam.Point1 + startShift;
                Point3D point2 = weldParam.Point2 + endShift;
                bool isUpdated = false;
                if (weld.FilletWeldType != WeldLinePlacemet.Tube)
                {
                    // Mitered half-length welds are handled by CollectWeldUpdates against the
                    // first plate's contour, which may also push the weld and set the shared flag.
                    if (weld.FilletWeldType == WeldLinePlacemet.TubeHalfLength_WithMiter)
                    {
                        IEnumerable<ISegment3D> contourSegments = plate1.Contour.GetCrvSegments();
                        isUpdated |= CollectWeldUpdates(connectionPartWeldTuple, collector.WeldStack, weldParamsToChange,
                            weld, ref isCorrectlyUpdatedWebIntersection, weldParam, contourSegments);
                    }
                    else if ((plate1.PlateRole & PlateRole.Stiffener) != 0
                             && weld.Geometry.EdgeLine.Count > 0
                             && !Math.Abs(Vector3D.DotProduct(plate1.Plane.AxisZ.ToVector3D(), weld.Geometry.EdgeLine[0].ToVector3D())).IsEqual(1d, GapTolerance))
                    {
                        // Once the flag is set, later parameters for this weld are not queued on
                        // this branch.
                        if (!isCorrectlyUpdatedWebIntersection)
                        {
                            var weldUpdate = new WeldUpdateParam
                            {
                                Weld = weld,
                                WebIntersectionLine = weldParam.WebIntersectionLine,
                                Point1 = point + startShiftBack,
                                Point2 = point2 + endShiftBack
                            };
                            weldParamsToChange.Push(Tuple.Create(connectionPartWeldTuple.Item1, weldUpdate));
                            if (!isCorrectlyUpdatedWebIntersection)
                            {
                                isCorrectlyUpdatedWebIntersection = true;
                                collector.WeldStack.Push(Tuple.Create(connectionPartWeldTuple.Item1, weld));
                            }
                        }
                    }
                    else
                    {
                        // The shifted points are projected into the first plate's plane and
                        // clipped, as a two-point path, against the plate region, which keeps only
                        // the part of the weld inside the plate.
                        Point3D projectedStart = plate1.Plane.GetProjectedPoint(point);
                        Point3D projectedEnd = plate1.Plane.GetProjectedPoint(point2);
                        Polygon2D polygon = new Polygon2D(new Point[]
                        {
                            new Point(projectedStart.X, projectedStart.Y),
                            new Point(projectedEnd.X, projectedEnd.Y)
                        });
                        ClipperController clipperController = ClipperHelper.CreateClipperController(5d, 1E+08, false);
                        clipperController.AddPath(polygon, ClipperLib.PolyType.ptSubject);
                        clipperController.AddPath(plateRegion, ClipperLib.PolyType.ptClip);
                        IEnumerable<IPolygon2D> clipperShapes = clipperController.Intersection();
                        if (clipperShapes.Any())
                        {
                            foreach (IPolygon2D shape in clipperShapes)
                            {
                                isUpdated = true;
                                // Clipped ends are returned to global coordinates and snapped back
                                // to the shifted input points when within 1e-4, so unclipped ends
                                // keep their exact values.
                                Point3D shapeStart = plate1.Plane.GetGlobalPoint(shape.First().ToPoint3D());
                                Point3D shapeEnd = plate1.Plane.GetGlobalPoint(shape.Last().ToPoint3D());
                                Vector3D difference = point - shapeStart;
                                if (Math.Abs(difference.Length).IsZero(0.0001))
                                {
                                    shapeStart = point;
                                }

                                difference = point2 - shapeEnd;
                                if (Math.Abs(difference.Length).IsZero(0.0001))
                                {
                                    shapeEnd = point2;
                                }

                                // Planes normal to the web intersection line through each clipped
                                // end give the matching points on that line.
                                StraightLine intersectionLine = weldParam.WebIntersectionLine.ToStraightLine();
                                Point3D newStart = new Plane3D(shapeStart, weldParam.WebIntersectionLine.ToVector3D()).GetIntersection(ref intersectionLine);
                                Point3D newEnd = new Plane3D(shapeEnd, weldParam.WebIntersectionLine.ToVector3D()).GetIntersection(ref intersectionLine);
                                difference = newEnd - newStart;
                                double value = difference.Length;
                                // A zero-length result clears both flags, so this parameter can be
                                // recorded as not default, and a later parameter can push the weld
                                // again.
                                if (value.IsZero(0.0001))
                                {
                                    isCorrectlyUpdatedWebIntersection = false;
                                    isUpdated = false;
                                }
                                else if (width.IsEqual(value, 0.0001))
                                {
                                    fixedWelds.Add((connectionPartWeldTuple.Item1, weld));
                                }
                                else
                                {
                                    var weldUpdate = new WeldUpdateParam
                                    {
                                        Weld = weld,
                                        WebIntersectionLine = weldParam.WebIntersectionLine,
                                        Point1 = newStart,
                                        Point2 = newEnd
                                    };
                                    // A changed length is queued; the weld is pushed only for the
                                    // first queued update while the flag is clear.
                                    weldParamsToChange.Push(Tuple.Create(connectionPartWeldTuple.Item1, weldUpdate));
                                    if (!isCorrectlyUpdatedWebIntersection)
                                    {
                                        isCorrectlyUpdatedWebIntersection = true;
                                        collector.WeldStack.Push(Tuple.Create(connectionPartWeldTuple.Item1, weld));
                                    }
                                }
                            }
                        }
                        else if (isCorrectlyUpdateWelding1Beam)
                        {
                            isUpdated = true;
                            StraightLine intersectionLine = weldParam.WebIntersectionLine.ToStraightLine();
                            Point3D newStart = new Plane3D(point, weldParam.WebIntersectionLine.ToVector3D()).GetIntersection(ref intersectionLine);
                            Point3D newEnd = new Plane3D(point2, weldParam.WebIntersectionLine.ToVector3D()).GetIntersection(ref intersectionLine);
                            Vector3D difference = newEnd - newStart;
                            double value = difference.Length;
                            // Equal length marks the weld fixed and skips the not-default check
                            // for this parameter.
                            if (width.IsEqual(value, 0.0001))
                            {
                                fixedWelds.Add((connectionPartWeldTuple.Item1, weld));
                                continue;
                            }

                            // Otherwise the weld's geometry is rebuilt in place: the edge line
                            // joins the projected points, and the weld line is that edge moved by
                            // the start and end shifts. Nothing is queued.
                            LineSegment3D edgeSegment = new LineSegment3D(newStart.ToIPoint3D(), newEnd.ToIPoint3D());
                            PolyLine3D edgeLine = new PolyLine3D();
                            edgeLine.Add(edgeSegment);
                            Point3D shiftedStart = newStart + startShift;
                            Point3D shiftedEnd = newEnd + endShift;
                            LineSegment3D weldSegment = new LineSegment3D(shiftedStart.ToIPoint3D(), shiftedEnd.ToIPoint3D());
                            PolyLine3D weldLine = new PolyLine3D();
                            weldLine.Add(weldSegment);
                            weld.Geometry = new WeldGeometry
                            {
                                WeldLine = weldLine,
                                EdgeLine = edgeLine,
                                EdgeSegment = weldParam.WebIntersectionLine
                            };
                        }
                        else
                        {
                            // Remaining cases fall back to CollectWeldUpdates against the first
                            // plate's contour.
                            IEnumerable<ISegment3D> contourSegments = plate1.Contour.GetCrvSegments();
                            isUpdated |= CollectWeldUpdates(connectionPartWeldTuple, collector.WeldStack, weldParamsToChange,
                                weld, ref isCorrectlyUpdatedWebIntersection, weldParam, contourSegments);
                        }
                    }
                }

                // A parameter that changed nothing while the flag is clear records the weld as not
                // default. Setting the flag stops later parameters from adding it again unless a
                // zero-length clip clears the flag.
                if (!isUpdated && !isCorrectlyUpdatedWebIntersection)
                {
                    isCorrectlyUpdatedWebIntersection = true;
                    notDefaultWelds.Add((connectionPartWeldTuple.Item1, weld));
                }
            }

            if (notDefaultWelds.Count > 0)
            {
                notDefaultWelds.Except(fixedWelds).ForEach(collector.PushWeld);
            }
        }
    }
}
