using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Convex hull of plane points (monotone chain).
    /// </summary>
    internal static class ConvexHull2D
    {
        /// <summary>The hull's vertices anticlockwise, starting at the lowest-left point.</summary>
        internal static Polygon2D Of(IEnumerable<Point> source)
        {
            var points = source.Distinct().OrderBy(p => p.X).ThenBy(p => p.Y).ToList();
            if (points.Count < 3)
                return new Polygon2D(points);
            var hull = new List<Point>();
            // The lower hull left to right, then the upper hull right to left.
            for (int pass = 0; pass < 2; pass++)
            {
                int start = hull.Count;
                foreach (var p in points)
                {
                    while (hull.Count >= start + 2 && Cross(hull[hull.Count - 2], hull[hull.Count - 1], p) <= 0)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
                points.Reverse();
            }
            return new Polygon2D(hull);
        }

        private static double Cross(Point o, Point a, Point b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }
}
