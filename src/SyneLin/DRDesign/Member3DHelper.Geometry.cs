using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Plane geometry the member helpers use on the reference lines of member blocks.
    /// </summary>
    public static partial class Member3DHelper
    {
        /// <summary>True when the two values differ by no more than the tolerance.</summary>
        internal static bool IsEqual(double a, double b, double tolerance) => MathHelper.IsEqual(a, b, tolerance);

        /// <summary>
        /// Distance of the point from the polyline: the shortest distance to any of its segments; a
        /// polyline with no segments gives the distance to its start point. Distances within the
        /// tolerance count as zero.
        /// </summary>
        internal static double GetDistance(IPolyLine2D polyline, Point point, double tolerance)
        {
            double distance = polyline.Segments.Count == 0 ? (point - polyline.StartPoint).Length : ToPolyLine2D(polyline).GetDistance(point);
            return distance <= tolerance ? 0d : distance;
        }

        /// <summary>
        /// Position of the point's projection on the line through the origin with the given direction,
        /// measured from the origin in the units of the direction's length (a unit direction gives a distance).
        /// </summary>
        internal static double GetProjection(Point origin, Vector direction, Point point)
        {
            double length = direction.Length;
            if (length == 0d)
            {
                return 0d;
            }

            return Vector.Multiply(point - origin, direction) / length;
        }

        /// <summary>The polyline as a <see cref="PolyLine2D"/>: itself when it is one, else a copy.</summary>
        internal static PolyLine2D ToPolyLine2D(IPolyLine2D polyline)
        {
            if (polyline == null)
            {
                return null;
            }

            return polyline as PolyLine2D ?? new PolyLine2D(polyline);
        }

        /// <summary>
        /// True when both polylines have the same start point and the same segments (kind and
        /// points) in the same order, the points matching within the tolerance.
        /// </summary>
        internal static bool IsSamePolyLine(IPolyLine2D one, IPolyLine2D other, double tolerance) => GeomTools2D.IsEqual(one, other, tolerance);
    }
}
