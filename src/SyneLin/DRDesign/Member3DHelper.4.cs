/*
 * Geometric helpers for 2D member regions: a winding-rule point-in-region test, detection of
 * concave vertices on region outlines, openings and polygons, and selection of reinforcement bars
 * lying near those vertices. Region vertices flow from GetConcaveVertexes through
 * CollectConcaveVertexesOfPolyLine into GetReinforcementNearConcavePoints, while polygons take a
 * separate cross-product path on a cloned copy. Each concave vertex is reported as a tuple of
 * index, vertex, and the two edge vectors pointing into it from its neighbours. The public lookups
 * return null rather than an empty list when nothing is found, and no state is shared between
 * calls.
 */
using CI;
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using CI.GraphicModel;

namespace SyneLin.DRDesign
{
    public static partial class Member3DHelper
    {
        public static bool PointInsideRegion(IRegion2D region, Point point)
        {
            var pir = new PointInsideRegion2D(region);
            // Uses the winding-number rule rather than even-odd, and passes a 1e-6 tolerance to
            // the test.
            pir.SetMethodType(PointInsideRegion2D.MethodType.Winding);
            return pir.PointInside(ref point, 1e-6);
        }
        public static IList<Tuple<int, Point, Vector, Vector>> GetConcaveVertexes(IRegion2D region,
            bool inclOpenings = false)
        {
            // A region with an empty outline yields null before any polyline is built.
            if (region.Outline.Segments.Count == 0)
                return null;
            var polyLine = new PolyLine2D(region.Outline);
            var result = CollectConcaveVertexesOfPolyLine(polyLine, region);
            if (inclOpenings)
            {
                if (region.Openings.Count > 0)
                {
                    // Opening indices are shifted past all outline segments and all earlier
                    // openings, so the outline comes first and then each opening in order; with an
                    // 8-segment outline and a 4-segment first opening, index 2 of the second
                    // opening becomes 14.
                    int index = polyLine.Segments.Count;
                    foreach (var op in region.Openings)
                    {
                        var vertex2 = CollectConcaveVertexesOfPolyLine(op, region);
                        if (vertex2.Count > 0)
                        {
                            foreach (var tuple in vertex2)
                            {
                                result.Add(Tuple.Create(tuple.Item1 + index, tuple.Item2, tuple.Item3, tuple.Item4));
                            }
                        }
                        index += op.Segments.Count;
                    }
                }
            }
            if (result.Count <= 0)
                return null;
            return result;
        }
        /// <summary>
        /// Each tested vertex is the end point of segment i-1; v1 runs into it from the previous
        /// vertex and v2 from the next, so their sum points away from the angle between the two
        /// edges, and only segment end points are used, even for curved segments.
        /// </summary>
        private static IList<Tuple<int, Point, Vector, Vector>> CollectConcaveVertexesOfPolyLine(IPolyLine2D polyLine, IRegion2D region)
        {
            var result = new List<Tuple<int, Point, Vector, Vector>>();
            double eps = 1e-3;
            var s = polyLine.Segments.FirstOrDefault();
            var prevPt = (Point)polyLine.StartPoint;
            // Runs one step past the last segment so the wrap-around vertex between the last and
            // first segments is also tested; that vertex is reported with index 0.
            for (int i = 1; i <= polyLine.Segments.Count; i++)
            {
                var seg = i < polyLine.Segments.Count ? polyLine.Segments[i] : polyLine.Segments[0];
                var v1 = (Point)s.EndPoint - prevPt;
                var v2 = (Point)s.EndPoint - (Point)seg.EndPoint;
                // For the L-shape [0,2]x[0,2] minus [1,2]x[1,2], vertex (1,1) with neighbours
                // (2,1) and (1,2) gives v1 (-1,0), v2 (0,-1) and sum (-1,-1); the probe lands near
                // (0.9993,0.9993), inside the region, so this reflex corner is kept.
                var cross = v1 + v2;
                // A zero sum means the neighbours lie straight through the vertex, so there is no
                // corner to test.
                if (!cross.IsZero(1e-6))
                {
                    cross.Normalize();
                    // This probes 1e-3 along the bisector. The vertex is kept only when the probe
                    // lies inside the region.
                    var pp = (Point)s.EndPoint + (eps * cross);
                    if (region.PointInsideEx(pp))
                    {
                        result.Add(Tuple.Create(i < polyLine.Segments.Count ? i : 0, (Point)s.EndPoint, v1, v2));
                    }
                }
                // prevPt must trail s by one vertex so that v1 on the next pass spans the right
                // edge.
                prevPt = (Point)s.EndPoint;
                s = seg;
            }
            return result;
        }
        /// <summary>
        /// Unlike the polyline version, this decides concavity from the sign of the 2D cross
        /// product of the incoming edge and the reversed outgoing edge, compared with the polygon's
        /// orientation, without probing the inside.
        /// </summary>
        private static IList<Tuple<int, Point, Vector, Vector>> CollectConcaveVertexesOfPolygon(IPolygon2D polygon,
            bool firstOnly = false)
        {
            var result = new List<Tuple<int, Point, Vector, Vector>>();
            bool isOuterOpen = !polygon.IsClockwiseOrder();
            // Open polygons skip their first and last points, which have only one neighbour;
            // closed ones wrap prev and next around the ends.
            int start = polygon.IsClosed ? 0 : 1;
            for (int i = start; i < (polygon.IsClosed ? polygon.Count : polygon.Count - 1); i++)
            {
                var s = polygon[i];
                var prev = i == 0 ? polygon.Count - 1 : i - 1;
                var v1 = s - polygon[prev];
                var v2 = polygon[i] - polygon[i == (polygon.Count - 1) ? 0 : i + 1];
                var cross = v1.X * v2.Y - v2.X * v1.Y;
                if (!cross.IsZero(1e-6))
                {
                    // A vertex is kept when the cross product is negative and IsClockwiseOrder
                    // reports false, or positive and it reports true; near-zero values from
                    // collinear neighbours were already skipped.
                    if ((cross < 0 && isOuterOpen) || (cross > 0 && !isOuterOpen))
                    {
                        result.Add(Tuple.Create(i, polygon[i], v1, v2));
                        if (firstOnly)
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Works on a clone and returns it through poly, so the reported indices and points refer
        /// to that clone; poly stays null only when the input has fewer than two points.
        /// </summary>
        public static IList<Tuple<int, Point, Vector, Vector>> GetConcaveVertexes(IPolygon2D polygon,
            out IPolygon2D poly, bool firstOnly = false)
        {
            poly = null;
            if (polygon.Count < 2)
                return null;
            poly = polygon.CloneIPolygon();
            var result = CollectConcaveVertexesOfPolygon(poly, firstOnly);

            if (result.Count <= 0)
                return null;
            return result;
        }
        /// <summary>
        /// Concave vertices of both outline and openings are used; a vertex with no nearby bar is
        /// dropped, and one bar can be listed under several vertices.
        /// </summary>
        public static IList<Tuple<Point, IList<IReinforcement2D>>> GetReinforcementNearConcavePoints(
            IList<IReinforcement2D> bars, IRegion2D region, double radius)
        {
            var concaves = GetConcaveVertexes(region, true);
            if (concaves == null || concaves.Count == 0)
                return null;
            Point pt1, pt2;
            ISegment2D sg2;
            var result = new List<Tuple<Point, IList<IReinforcement2D>>>();
            foreach (var concave in concaves)
            {
                var barsNear = new List<IReinforcement2D>();
                double r = radius * 2;
                var circle = new Region2D(new Circle2D(r, concave.Item2.X, concave.Item2.Y));
                foreach (var reinforcement in bars)
                {
                    var center = (Point)reinforcement.Geometry.StartPoint;
                    bool isInside = false;
                    // Walks the bar geometry segment by segment, with center holding the current
                    // segment's start point.
                    foreach (var s in reinforcement.Geometry.Segments)
                    {
                        if (circle.PointInsideEx(center))
                        {
                            if (circle.PointInsideEx((Point)s.EndPoint))
                            {
                                isInside = true;
                                break;
                            }
                        }

                        // Otherwise the line through the segment is cut with the circle, first
                        // with CircleInfinite and then with CircleLine, and the bar counts as near
                        // when the first hit is no farther from the segment start than the segment
                        // end, within 1e-6.
                        var dir = center - (Point)s.EndPoint;
                        if (center.LineIntersection(dir, circle.Outline, IntersectionType.CircleInfinite,
                                true, out pt1, out pt2, out sg2) == IntersectionInfo.TwoPoints)
                        {
                            isInside |= center.Distance(pt1).IsLessOrEqual(center.Distance((Point)s.EndPoint), 1e-6);
                        }
                        else if (center.LineIntersection(dir, circle.Outline, IntersectionType.CircleLine,
                                     true, out pt1, out pt2, out sg2) == IntersectionInfo.TwoPoints)
                        {
                            isInside |= center.Distance(pt1).IsLessOrEqual(center.Distance((Point)s.EndPoint), 1e-6);
                        }

                        center = (Point)s.EndPoint;
                    }

                    if (isInside)
                    {
                        barsNear.Add(reinforcement);
                    }
                }

                if (barsNear.Count > 0)
                {
                    result.Add(Tuple.Create<Point, IList<IReinforcement2D>>(concave.Item2, barsNear));
                }
            }

            if (result.Count <= 0) return null;
            return result;
        }

        public static IList<IRegion2D> CreateRegions(IPolyLine2D regionOutline, IList<IPolyLine2D> openings,
            out IList<IPolyLine2D> notValidOpenings)
        {
            var notValidOpen = new List<IPolyLine2D>();
            // Each opening goes to TryMergeRegions2 with the outline, filling notValidOpen; that
            // collected list, not the original openings, is what ClipPolylinesToRegions receives.
            foreach (var s in openings)
            {
                TryMergeRegions2(regionOutline, s, ref notValidOpen);
            }

            return ClipPolylinesToRegions(regionOutline, notValidOpen, out notValidOpenings);
        }

        /// <summary>
        /// Returns true at the first Wall2D part whose outline fails IsEnclosedBy with curLine, and
        /// false when there are no Wall2D parts or all of them pass.
        /// </summary>
        private static bool IntersectsAnyWall(IDRModel3D member, IPolyLine2D curLine)
        {
            foreach (var memberPart2D in member.Model.MemberParts2D.OfType<Wall2D>().ToList<MemberPart2D>())
            {
                if (!IsEnclosedBy(memberPart2D.Region.Outline, curLine))
                    return true;
            }

            return false;
        }
    }
}
