/*
 * Finds which edges of one plate lie against another plate and records a weld point for each, then
 * may reorder those edges for plates on a connected beam. AddWeldSegments appends index-aligned
 * pairs to two caller-owned lists: the touching edge and the midpoint of its overlap in global
 * coordinates. TrimSegments takes such lists and rotates the edge list to start at an index picked
 * from the points' X values.
 */
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Linq;
using CI;
using ClipperLib;
using System.Windows;

namespace SyneLin.Connections.Commands
{
    public static partial class WeldTools
    { 
        private static void AddWeldSegments(IPlate plateFrom, IPlate plateTo, List<ISegment3D> seg, List<IPoint3D> connSeg, double maxInters)
        {
            // The gap is the plane distance minus half of each thickness, rounded to 5 decimals.
            // For example, thicknesses 0.01 and 0.02 with planes 0.015 apart give a gap of 0, so
            // edges are searched only when the gap is at most maxInters.
            if (Math.Round(Math.Abs(plateTo.Plane.GetDistance(plateFrom.Plane.PointOnPlane.ToIndoPoint3D())) - (plateFrom.Thickness + plateTo.Thickness) / 2d, 5) > maxInters)
            {
                return;
            }
            var clipper = new ClipperController(5, 1e+08, false);
            var plateToPoly = plateTo.Region.ToRegion2D(plateTo.LCS);
            var offsetController = new OffsetController(5, 1e+08, false);

            // Growing the outline by half of plateFrom's thickness plus 0.5/1000 lets edges
            // slightly outside plateTo still overlap. A 0.01 thickness grows it by 0.0055.
            var inter = 0.5 / 1000d + plateFrom.Thickness / 2;
            var plateToPolyOffset = offsetController.Offset(plateToPoly, inter, JoinType.jtMiter, EndType.etClosedPolygon, 0d);
            var seg2 = plateFrom.Region.Outline.Segments.ToList();
            plateFrom.Region.Openings.ForEach(opening => seg2.AddRange(opening.Segments));
            foreach (var segment in seg2)
            {
                if (segment is ILineSegment3D)
                {
                    var cs = GeomOperation.ConvertTo2D((ILineSegment3D)segment, plateTo.LCS);

                    var shift = new PolyLine2D();
                    var start = plateTo.LCS.TransformToLCS(segment.StartPoint);
                    shift.StartPoint = new Point(start.X, start.Y);
                    shift.Segments.Add(cs);
                    // Each edge is clipped as a one-segment open path against the grown outline. A
                    // non-empty result means part of the edge lies over plateTo.
                    clipper.Clear();
                    clipper.AddPolygon(plateToPolyOffset, PolyType.ptClip);
                    clipper.AddPolygon(shift, PolyType.ptSubject);

                    var result = clipper.Intersection().ToArray();

                    if (result.Length != 0)
                    {
                        seg.Add(segment);

                        // The midpoint of the first clipped piece is mapped back to global
                        // coordinates, so connSeg gains one point per added segment.
                        var point1 = result.First().GetPoint(0).To3D().ToPoint3D();
                        var point2 = result.First().GetPoint(1).To3D().ToPoint3D();
                        var segW = point1.GetFromPointAndParam(point2, 0.5);
                        connSeg.Add(plateTo.LCS.TransformToGCS(segW));
                    }
                }
            }
        }

        private static List<ISegment3D> TrimSegments(List<ISegment3D> inputSegmentsW, List<IPoint3D> inputSegmentsH, IPlate newConnectedPlate)
        {
            if (newConnectedPlate.Assembly is IConnectedBeam connBeam)
            {
                if (inputSegmentsW.Count() > 0)
                {
                    var halfPointOfConnBeam = connBeam.ReferenceLine.GetPointOnPolyLine(0.5);
                    var firstPlane = new Plane3D(halfPointOfConnBeam.ToMediaPoint(), newConnectedPlate.LCS.AxisX.ToMediaVector());
                    var secondPlane = new Plane3D(halfPointOfConnBeam.ToMediaPoint(), newConnectedPlate.LCS.AxisY.ToMediaVector());
                    // check that Weld Segment Should be moved
                    if (inputSegmentsH.FirstOrDefault(x => x.X < -0.001) != null)
                    {
                        var move = -Math.Sign(firstPlane.GetPointDistance(inputSegmentsH[0]));
                        var maxX = inputSegmentsH.Max(x => x.X);
                        var negativePoints = inputSegmentsH.Where(x => x.X < 0);
                        var maxNegativeX = negativePoints.Max(x => x.X);
                        // A single point with X below -0.001 gives the start index. With several
                        // such points, the start is the point with the smallest X not below
                        // -0.001. For example, X values 0.2, 0.5, -0.3, 0.1 give index 2.
                        var toChangeHand = negativePoints.Where(x => x.X < -0.001).ToList();
                        var index = inputSegmentsH.FindIndex(x => x.X == toChangeHand.First().X);

                        if (toChangeHand == null || toChangeHand.Count() != 1)
                        {
                            index = inputSegmentsH
                                .Select((point, i) => new { Index = i, Point = point })
                                .Where(x => x.Point.X >= -0.001)
                                .OrderBy(x => x.Point.X)
                                .FirstOrDefault()?.Index ?? 0;
                        }

                        if (index != 0)
                        {
                            // With index 2, the list [a, b, c, d] becomes [c, d, a, b].
                            inputSegmentsW = inputSegmentsW.Skip(index).Concat(inputSegmentsW.Take(index)).ToList();
                        }
                    }
                }
            }
            // The input comes back unchanged if the plate is not on a connected beam, the list is
            // empty, or no X falls below -0.001.
            return inputSegmentsW;
        }

    }
}
