using System;
using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Plane geometry the member helpers use on the reference lines of member blocks.
    /// </summary>
    public static partial class Member3DHelper
    {
        /// <summary>Number of chords a curved segment is split into when distances are measured to it.</summary>
        private const int CurvePieces = 64;

        /// <summary>True when the two values differ by no more than the tolerance.</summary>
        internal static bool IsEqual(double a, double b, double tolerance)
        {
            return Math.Abs(a - b) <= tolerance;
        }

        /// <summary>
        /// Distance of the point from the polyline: the shortest distance to any of its segments. Curved
        /// segments are measured on chords; a polyline with no segments gives the distance to its start
        /// point. Distances within the tolerance count as zero.
        /// </summary>
        internal static double GetDistance(IPolyLine2D polyline, Point point, double tolerance)
        {
            Point start = polyline.StartPoint;
            double min = (point - start).Length;
            foreach (ISegment2D segment in polyline.Segments)
            {
                if (segment is LineSegment2D)
                {
                    min = Math.Min(min, DistanceToChord(start, segment.EndPoint, point));
                }
                else
                {
                    Point chordStart = start;
                    for (int i = 1; i <= CurvePieces; i++)
                    {
                        Point chordEnd = segment.GetPointOnSegment(ref start, (double)i / CurvePieces);
                        min = Math.Min(min, DistanceToChord(chordStart, chordEnd, point));
                        chordStart = chordEnd;
                    }
                }

                start = segment.EndPoint;
            }

            return min <= tolerance ? 0d : min;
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
        /// True when both polylines have the same start point and the same segments (kind and end
        /// point) in the same order, the points matching within the tolerance.
        /// </summary>
        internal static bool IsSamePolyLine(IPolyLine2D one, IPolyLine2D other, double tolerance)
        {
            if (one == null || other == null)
            {
                return ReferenceEquals(one, other);
            }

            if (one.Segments.Count != other.Segments.Count || (one.StartPoint - other.StartPoint).Length > tolerance)
            {
                return false;
            }

            Point startOne = one.StartPoint;
            Point startOther = other.StartPoint;
            for (int i = 0; i < one.Segments.Count; i++)
            {
                ISegment2D a = one.Segments[i];
                ISegment2D b = other.Segments[i];
                if (a.GetType() != b.GetType() || (a.EndPoint - b.EndPoint).Length > tolerance)
                {
                    return false;
                }

                // a curved segment must also pass through the same middle point
                if (!(a is LineSegment2D) && (a.GetPointOnSegment(ref startOne, 0.5) - b.GetPointOnSegment(ref startOther, 0.5)).Length > tolerance)
                {
                    return false;
                }

                startOne = a.EndPoint;
                startOther = b.EndPoint;
            }

            return true;
        }

        private static double DistanceToChord(Point a, Point b, Point p)
        {
            Vector ab = b - a;
            double lengthSquared = ab.LengthSquared;
            if (lengthSquared == 0d)
            {
                return (p - a).Length;
            }

            double t = Math.Max(0d, Math.Min(1d, Vector.Multiply(p - a, ab) / lengthSquared));
            return (p - (a + t * ab)).Length;
        }
    }
}
