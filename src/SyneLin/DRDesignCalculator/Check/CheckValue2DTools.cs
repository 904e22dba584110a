/*
 * Derives sample points inside 2D finite elements from node coordinates, where vertices maps node
 * ids to positions. Triangles and quadrilaterals get points from intersecting lines drawn between
 * inset points on their edges. Polygon elements go through edge midpoints, then triangle
 * centroids, then one centroid of a five-point polygon per node. The polygon results are keyed by
 * node id, so each step's dictionary is looked up by the next step. Every centroid comes from
 * CalculateVertexWeightedAverage.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
    public static partial class CheckValue2DTools
    {
        #region Private Methods
        /// <summary>
        /// Returns four points for a quadrilateral and three otherwise; a missing node id in
        /// vertices throws KeyNotFoundException.
        /// </summary>
        private static IList<Point> GetValuePoints(IFemElement2D e, IDictionary<int, Point> vertices)
        {
            List<Point> pts = new List<Point>();
            // eps is the fraction of each edge's length at which the inset points sit: one point
            // at eps from the edge start and one at 1 - eps.
            double eps = (1 - 1 / IdeaUnitConvertor.Utils.Convertor.GLOBAL_TO_MODEL_LENGTH(3)) / 2.00;

            Point p1 = vertices[e.Nodes[0]];
            Point p2 = vertices[e.Nodes[1]];
            Point p3 = vertices[e.Nodes[2]];

            Vector e12 = p2 - p1;
            Point e121 = p1 + e12 * eps;
            Point e122 = p1 + e12 * (1 - eps);

            Vector e23 = p3 - p2;
            Point e231 = p2 + e23 * eps;
            Point e232 = p2 + e23 * (1 - eps);

            if (e is IFemElement2D4Q || e is FemElement2D4Q)
            {
                Point p4 = vertices[e.Nodes[3]];

                Vector e34 = p4 - p3;
                Point e341 = p3 + e34 * eps;
                Point e342 = p3 + e34 * (1 - eps);

                // This edge runs from p4 back to p1, so e141 lies near p4 and e142 near p1,
                // matching the other edges' start-to-end direction.
                Vector e14 = p1 - p4; //prohozeno
                Point e141 = p4 + e14 * eps;
                Point e142 = p4 + e14 * (1 - eps);

                // Each call hands LNRoutines.LinInt a start point and direction for each of two
                // lines joining inset points on opposite edges. The first line runs near edge 1-4
                // and the second near edge 1-2, so the first point falls near p1. The next three
                // calls fall near p2, p3 and p4 in turn.
                pts.Add(ALDimRast.LNRoutines.LinInt(e121, e342 - e121, e231, e142 - e231));
                pts.Add(ALDimRast.LNRoutines.LinInt(e122, e341 - e122, e231, e142 - e231));
                pts.Add(ALDimRast.LNRoutines.LinInt(e122, e341 - e122, e232, e141 - e232));
                pts.Add(ALDimRast.LNRoutines.LinInt(e121, e342 - e121, e232, e141 - e232));
            }
            else
            {
                Vector e13 = p1 - p3;
                Point e131 = p3 + e13 * eps;
                Point e132 = p3 + e13 * (1 - eps);

                // Triangle case: each line joins inset points on two different edges, giving three
                // points.
                pts.Add(ALDimRast.LNRoutines.LinInt(e121, e232 - e121, e231, e132 - e231));
                pts.Add(ALDimRast.LNRoutines.LinInt(e122, e131 - e122, e231, e132 - e231));
                pts.Add(ALDimRast.LNRoutines.LinInt(e122, e131 - e122, e232, e232 - e121));
            }

            return pts;
        }

        /// <summary>
        /// Computes the area-weighted centroid of the closed polygon with the shoelace formula; the
        /// last point wraps to the first. Example: (0,0), (2,0), (0,2) give crosses 0, 4, 0, so
        /// A_total = 2, sx = sy = 8, and the result is (8/12, 8/12) = (0.667, 0.667). Reversing the
        /// point order flips the sign of A_total and of the sums alike, so the result does not
        /// change. Collinear or empty input makes A_total zero, and the division then yields
        /// non-finite coordinates.
        /// </summary>
        private static Point CalculateVertexWeightedAverage(IList<Point> points)
        {
            double A_total = 0;
            double sx = 0;
            double sy = 0;

            for (int i = 0; i < points.Count; i++)
            {
                Point vi = points[i];
                Point vi1 = (i < points.Count - 1) ? points[i + 1] : points[0];

                double cross = vi.X * vi1.Y - vi1.X * vi.Y;
                sx += (vi.X + vi1.X) * cross;
                sy += (vi.Y + vi1.Y) * cross;

                A_total += cross;
            }

            A_total /= 2;
            sx = 1.00 / (6.00 * A_total) * sx;
            sy = 1.00 / (6.00 * A_total) * sy;

            return new Point(sx, sy);
        }

        /// <summary>
        /// Maps each node id to the midpoint of the edge that starts at that node. The last node
        /// pairs with the first, so the polygon is closed. Returns null if either input is null. A
        /// repeated node id makes Dictionary.Add throw.
        /// </summary>
        private static IDictionary<int, Point> GetValuePointsPoly(IFemElement2DPoly e, IDictionary<int, Point> vertices)
        {
            if (e.Nodes != null && vertices != null)
            {
                int nodeCount = e.Nodes.Count();

                Point p1, p2;
                IDictionary<int, Point> points = new Dictionary<int, Point>();

                for (int i = 0; i < nodeCount; i++)
                {
                    p1 = vertices[e.Nodes.ElementAt(i)];

                    if (i < nodeCount - 1)
                    {
                        p2 = vertices[e.Nodes.ElementAt(i + 1)];
                    }
                    else
                    {
                        p2 = vertices[e.Nodes.ElementAt(0)];
                    }

                    points.Add(e.Nodes.ElementAt(i), new Point((p1.X + p2.X) / 2.00, (p1.Y + p2.Y) / 2.00));
                }

                return points;
            }

            return null;
        }

        /// <summary>
        /// For each node i, stores the centroid of the triangle formed by valPoints of node i,
        /// valPoints of the next node, and the vertex of the first node. That third corner is fixed
        /// for every node.
        /// </summary>
        private static IDictionary<int, Point> GetCenterPointValuesPoly(IFemElement2DPoly e, IDictionary<int, Point> valPoints, IDictionary<int, Point> vertices)
        {
            if (e != null)
            {
                if (valPoints != null && vertices != null)
                {
                    Point p1, p2;
                    int nodeCount = e.Nodes.Count();

                    // Read once before the loop, so all triangles share this corner.
                    Point currentVal = vertices[e.Nodes.ElementAt(0)];

                    IDictionary<int, Point> points = new Dictionary<int, Point>();

                    for (int i = 0; i < nodeCount; i++)
                    {
                        p1 = valPoints[e.Nodes.ElementAt(i)];

                        if (i < nodeCount - 1)
                        {
                            p2 = valPoints[e.Nodes.ElementAt(i + 1)];
                        }
                        else
                        {
                            p2 = valPoints[e.Nodes.ElementAt(0)];
                        }

                        List<Point> list = new List<Point>();

                        list.Add(p1);
                        list.Add(p2);
                        list.Add(currentVal);

                        Point pt = CalculateVertexWeightedAverage(list);

                        points.Add(e.Nodes.ElementAt(i), pt);
                    }

                    return points;
                }
            }

            return null;
        }

        /// <summary>
        /// With IsMiddlePoint set, returns the element's own vertex positions in node order.
        /// Otherwise it builds a five-point polygon in this order: valPointsPoly of the node,
        /// vertices of the node and of the next node, then valPointsPoly and valPoints of the next
        /// node. The next node wraps to the first after the last.
        /// </summary>
        private static IList<Point> GetValuePointsPoly(IFemElement2DPoly e, int nodeNumber, IDictionary<int, Point> valPoints, IDictionary<int, Point> valPointsPoly, IDictionary<int, Point> vertices, bool IsMiddlePoint)
        {
            IList<Point> pts = new List<Point>();

            if (IsMiddlePoint)
            {
                foreach (var nd in e.Nodes)
                {
                    pts.Add(vertices[nd]);
                }

                return pts;
            }

            var nodePos = e.Nodes.IndexOf(nodeNumber);

            var p1 = vertices[nodeNumber];

            Point p2;

            if (nodePos < e.Nodes.Count - 1)
            {
                p2 = vertices[e.Nodes.ElementAt(nodePos + 1)];
            }
            else
            {
                p2 = vertices[e.Nodes.ElementAt(0)];
            }

            Point p11, p22, p3;

            if (nodePos < e.Nodes.Count() - 1)
            {
                p11 = valPoints[e.Nodes.ElementAt(nodePos + 1)];
                p22 = valPointsPoly[e.Nodes.ElementAt(nodePos + 1)];
                p3 = valPointsPoly[nodeNumber];
            }
            else
            {
                p11 = valPoints[e.Nodes.ElementAt(0)];
                p22 = valPointsPoly[e.Nodes.ElementAt(0)];
                p3 = valPointsPoly[nodeNumber];
            }

            List<Point> points = new List<Point>();

            points.Add(p3);
            points.Add(p1);
            points.Add(p2);
            points.Add(p22);
            points.Add(p11);

            pts = points;

            pts = pts.Where(t => t != null).ToList<Point>();

            return pts;
        }

        /// <summary>
        /// Builds, for each node, one point keyed by (node id, false). valPolys holds midpoints
        /// between consecutive valPoints. valCenters holds the triangle centroids. Both are passed
        /// on in the vertices slot, so each pentagon is built from these points rather than from
        /// raw element vertices.
        /// </summary>
        private static IDictionary<Tuple<int, bool>, Point> GetvaluePoints(IFemElement2DPoly e, IDictionary<int, Point> vertices, IDictionary<int, Point> valPoints)
        {
            var valPolys = GetValuePointsPoly(e, valPoints);
            var valCenters = GetCenterPointValuesPoly(e, valPoints, vertices);

            IList<Point> center = new List<Point>();

            for (int i = 0; i < e.Nodes.Count(); i++)
            {
                center.Add(valPoints[e.Nodes.ElementAt(i)]);
            }

            Dictionary<Tuple<int, bool>, Point> points = new Dictionary<Tuple<int, bool>, Point>();

            for (int i = 0; i < e.Nodes.Count(); i++)
            {
                int nd = e.Nodes.ElementAt(i);

                Point pt = CalculateVertexWeightedAverage(GetValuePointsPoly(e, nd, valPoints, valPolys, valCenters, false));

                Point valCenter = valCenters[nd];

                // When CheckValue2D.IsInfinity reports both coordinates of the node's triangle
                // centroid, the node keeps its valPoints midpoint instead of the pentagon
                // centroid.
                if (CheckValue2D.IsInfinity(valCenter.X))
                {
                    valCenter = valCenters[nd];

                    if (CheckValue2D.IsInfinity(valCenter.Y))
                    {
                        points.Add(new Tuple<int, bool>(nd, false), valPolys[nd]);
                        continue;
                    }
                }

                points.Add(new Tuple<int, bool>(nd, false), pt);
            }

            return points;
        }
        #endregion
    }
}
