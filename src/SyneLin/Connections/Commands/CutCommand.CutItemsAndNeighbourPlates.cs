/*
 * Builds cut items that trim a beam's plates with closed 2D cutters expressed in the beam's local
 * coordinates. CutPlates finds, for each plate, the main-contour segment matching a supported edge
 * of the beam and projects its ends along the beam direction onto a plane through the origin.
 * CutPlatesAtOffset instead intersects each plate's main contour with a plane at a relative
 * position along the beam. CalculateCutRatio produces such a relative position from one plate or a
 * second beam, falling back to fixed values on failure. FindNeighbourPlates gathers same-plane
 * plates lying at a given offset from a plate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using CI;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.DevAssistant.ViewModels;
using Singletons;


namespace SyneLin.Connections.Commands
{
    public partial class CutCommand : ConnectionCommandBase
    {
        /// <summary>
        /// Creates cut items for the plates of a connected beam along the edges the beam is supported by.
        /// </summary>
        /// <param name="beam">The primary connected beam.</param>
        /// <returns>An array of cut items.</returns>
        private static IList<CutItem> CutPlates(IConnectedBeam beam)
        {
            // The result array keeps the order of this plate collection, so entry i always belongs
            // to plates[i].
            var plates = beam.GetPlates().Values.ToArray();
            int count = plates.Length;

            var commands = new CutItem[count];

            StraightLine curve = beam.GetStraightLine();
            // The default Point3D is the origin, so this plane passes through the origin with the
            // beam direction as its normal; intersecting along that direction projects each edge
            // end onto it.
            Plane3D cutPlane = Plane3D.CreateByPointAndNormal(new Point3D(), curve.Direction);


            ISegment3D[] edgeArray = beam.SupportedEdges.Select(x => x.LineSegment).ToArray();

            for (int i = 0; i < count; i++)
            {
                var plate = plates[i];

                // Takes the first main-contour segment that IsEqual reports as matching any
                // supported edge of the beam.
                var beamSegment = plate.GetContourJoinedSegments().GetMainContour()
                                       .Segments.FirstOrDefault(x => edgeArray.Any(edge => edge.IsEqual(x)));

                if (beamSegment == null)
                {
                    // A plate touching no supported edge gets no cut, and its slot in the result
                    // stays null.
                    continue;
                }

                Point3D startPoint = cutPlane.GetIntersection(beamSegment.GetStartPoint().ToMediaPoint(), curve.Direction);
                Point3D endPoint = cutPlane.GetIntersection(beamSegment.GetEndPoint().ToMediaPoint(), curve.Direction);

                // Only X and Y are used after the transform, so the local Z of the projected
                // points is dropped.
                startPoint = beam.LCS.TransformToLCS(startPoint);
                endPoint = beam.LCS.TransformToLCS(endPoint);

                // The cutter is a closed polyline whose first vertex is the start point and whose
                // next piece is a line segment to the end point.
                LineSegment2D line = new Point(endPoint.X, endPoint.Y).ToLineSegment();
                PolyLine2D polyLine = new PolyLine2D(closed: true);
                polyLine.Add(new Point(startPoint.X, startPoint.Y));
                polyLine.Add(line);
                var cutter = polyLine;

                commands[i] = new CutItem() { Plates = new[] { plate }, Cutter = cutter };
            }
            return commands;
        }

        /// <summary>
        /// Creates cut items for the plates of a connected beam at a relative position along the beam.
        /// </summary>
        /// <param name="beam">The primary connected beam.</param>
        /// <param name="position">The relative position of the cut.</param>
        /// <returns>An array of cut items.</returns>
        private static IList<CutItem> CutPlatesAtOffset(IConnectedBeam beam, double position)
        {
            var plates = beam.GetPlates().Values.ToArray();
            int count = plates.Length;

            var commands = new CutItem[count];

            // The plane passes through the point at the given relative position on the beam
            // segment and is normal to the local X axis.
            Plane3D cutPlane = Plane3D.CreateByPointAndNormal(beam.GetSegment().PointFromRelativePosition(position).ToMediaPoint(),
                beam.LCS.AxisX.ToMediaVector());

            for (int i = 0; i < count; i++)
            {
                var plate = plates[i];
                var beamSegment = plate.GetContourJoinedSegments().GetMainContour();

                List<Point3D> newPoints = new List<Point3D>(4);

                for (int j = 0; j < beamSegment.Count; j++)
                {
                    // Signed distances on opposite sides mean the segment crosses the plane; an
                    // end lying exactly on it gives sign 0, which also counts as a crossing.
                    double relPosStart = cutPlane.GetPointDistance(beamSegment[j].GetStartPoint());
                    double relPosEnd = cutPlane.GetPointDistance(beamSegment[j].GetEndPoint());
                    if (Math.Sign(relPosStart) != Math.Sign(relPosEnd))
                    {
                        if (beamSegment[j] is ILineSegment3D lineSegment)
                        {
                            newPoints.Add(cutPlane.GetIntersection(lineSegment));
                        }
                        else if (beamSegment[j] is IArcSegment3D arc)
                        {
                            // An arc is treated as its chord from start to end, so the point found
                            // lies on the chord, not on the arc itself.
                            Point3D point = arc.StartPoint.ToMediaPoint();
                            Vector3D vector = arc.EndPoint.ToMediaPoint() - point;
                            newPoints.Add(cutPlane.GetIntersection(point, vector));
                        }
                    }
                }
                // Merges points closer than 0.0000175, e.g. a shared vertex on the plane reported
                // by both adjacent segments.
                newPoints = newPoints.Distinct((x, y) => x.IsEqual(y, 0.0000175)).ToList();
                // Only exactly two crossing points give a cutter; zero, one or more than two leave
                // this plate's entry null.
                if (newPoints.Count() == 2)
                {
                    var point1 = newPoints[0];
                    var point2 = newPoints[1];

                    point1 = beam.LCS.TransformToLCS(point1);
                    point2 = beam.LCS.TransformToLCS(point2);

                    LineSegment2D line = new Point(point2.X, point2.Y).ToLineSegment();


                    PolyLine2D polyLine = new PolyLine2D(closed: true);
                    polyLine.Add(new Point(point1.X, point1.Y));
                    polyLine.Add(line);

                    var cutter = polyLine;
                    commands[i] = new CutItem() { Plates = new[] { plate }, Cutter = cutter };
                }
            }
            return commands;
        }
        /// <summary>
        /// Gets the relative position for the cut between two connected beams.
        /// </summary>
        /// <param name="beam0">The primary connected beam.</param>
        /// <param name="beam1">The secondary connected beam.</param>
        /// <param name="plates">The plates associated with the beams.</param>
        /// <returns>The relative position for the cut.</returns>
        private static double CalculateCutRatio(IConnectedBeam beam0, IConnectedBeam beam1, IPlate[] plates)
        {
            // Without a second beam the cut needs exactly one plate; a null array also fails this
            // test and returns 0.5.
            if (beam1 == null)
            {
                if (plates?.Length != 1)
                {
                    logger.LogDebug(ConDesigner.I15n("interop_code_exception_generic", 33567));
                    return 0.5d;
                }
            }

            try
            {
                var line = beam0.GetStraightLine();
                // Distances to this plane are measured along the beam direction from the line's
                // own point.
                Plane3D plane = Plane3D.CreateByPointAndNormal(line.Point, line.Direction);

                Point3D edgePoint;
                double pointDistance;

                if (beam1 == null)
                {
                    // The cut point is where the beam line meets the single plate's plane.
                    edgePoint = plates[0].Plane.Intersection(ref line);

                    pointDistance = plane.GetPointDistance(ref edgePoint);
                }
                else
                {
                    var polyline = beam0.GetCircumscribedBox();
                    var line1 = beam1.GetStraightLine();
                    // The second beam's line is tested against the first beam's circumscribed box,
                    // and the smallest reported distance is used.
                    var vsArray = polyline?.VirtualSurface(line1);
                    if (vsArray == null || vsArray.Length == 0)
                    {
                        return 0.5d;
                    }
                    pointDistance = vsArray.Min(x => x.Distance);
                }


                if (double.IsNaN(pointDistance) || double.IsInfinity(pointDistance))
                {
                    logger.LogDebug(ConDesigner.I15n("interop_code_exception_generic", 33905));
                    return 0.5d;
                }

                // A point behind the plane maps to 0.0005, just after the start of the beam.
                if (pointDistance < 0)
                {
                    return 0.0005d;
                }

                double beamLength = beam0.GetSegment().GetLength();

                // For a distance of 0.5 on a beam of length 2 this gives 0.25; a distance of 3
                // gives min(1, 1.5) = 1, which the next line turns into 0.9995.
                double relative = Math.Min(1.0d, pointDistance / beamLength);

                return relative == 1d ? 0.9995d : relative;
            }
            catch (Exception ex)
            {
                // Any exception is only logged, and control falls through to the 0.5 default
                // below.
                logger.LogDebug(ConDesigner.I15n("interop_code_exception_generic", 34151) + ex.Message + ConDesigner.I15n("interop_code_exception_generic", 34244));
            }
            return 0.5d;
        }
        /// <summary>
        /// Gets the plates on a connected beam that are parallel to the specified plate at the given offset from it.
        /// </summary>
        /// <param name="beam">The connected beam.</param>
        /// <param name="plate">The plate associated with the beam.</param>
        /// <param name="position">The offset between the plates.</param>
        /// <returns>A list of the neighbouring plates.</returns>
        private static List<IPlate> FindNeighbourPlates(IConnectedBeam beam, IPlate plate, double position)
        {
            List<IPlate> platesOnSamePlane = new List<IPlate>();
            foreach (var plateB in beam.GetPlates().ToArray())
            {
                if (plateB.IsOnSamePlane(plate, 1.7453292519057202e-05))
                {
                    // The first start point of the plate's main contour serves as the reference
                    // point for measuring the offset.
                    IPoint3D pointA = plate.GetContourJoinedSegments().GetMainContour()[0].GetStartPoint();

                    // Either side is accepted because of the absolute value; with thicknesses 10
                    // and 20 and position 5, the distance must equal 20 within 1e-10.
                    if (Math.Abs(plateB.GetPlane().GetRelativePosition(pointA)).IsEqual(
                        ((plate.Thickness + plateB.Thickness) / 2.0) + position, 1e-10))
                    {
                        platesOnSamePlane.Add(plateB);
                    }
                }
            }
            return platesOnSamePlane;
        }
    }
}
