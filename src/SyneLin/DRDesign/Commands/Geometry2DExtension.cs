using System;
using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>Intersections of rays with 2D regions.</summary>
    public class Geometry2DExtension
    {
        private const double Tolerance = 1e-9;

        /// <summary>
        /// Points where the ray from <paramref name="origin"/> in <paramref name="direction"/>
        /// crosses the outlines and openings of <paramref name="regions"/>; empty when it
        /// crosses none.
        /// </summary>
        public List<IntersectionData> IntersectionWithRegions(IEnumerable<IRegion2D> regions, ref Point origin, ref Vector direction)
        {
            var result = new List<IntersectionData>();
            if (regions == null || direction.Length <= Tolerance)
            {
                return result;
            }

            foreach (IRegion2D region in regions)
            {
                if (region == null)
                {
                    continue;
                }

                AddIntersections(region.Outline, origin, direction, result);
                if (region.Openings != null)
                {
                    foreach (IPolyLine2D opening in region.Openings)
                    {
                        AddIntersections(opening, origin, direction, result);
                    }
                }
            }

            return result;
        }

        private static void AddIntersections(IPolyLine2D polyline, Point origin, Vector direction, List<IntersectionData> result)
        {
            if (polyline == null)
            {
                return;
            }

            Point start = polyline.StartPoint;
            foreach (ISegment2D segment in polyline.Segments)
            {
                if (segment is CircularArcSegment2D arc && arc.GetArc(start, out Point centre, out double radius, out _, out _))
                {
                    // The ray origin + t * direction meets the circle where
                    // |origin - centre + t * direction| = radius, t >= 0; the point must lie on the arc.
                    Vector w = origin - centre;
                    double a = direction.LengthSquared;
                    double b = w * direction;
                    double c = w.LengthSquared - radius * radius;
                    double discriminant = b * b - a * c;
                    if (discriminant >= 0)
                    {
                        double root = Math.Sqrt(discriminant);
                        foreach (double t in root <= Tolerance ? new[] { -b / a } : new[] { (-b - root) / a, (-b + root) / a })
                        {
                            Point q = origin + direction * t;
                            if (t >= -Tolerance && GeomOperation.IsPointOnSegment(segment, ref start, ref q, 1e-6, out _))
                            {
                                result.Add(new IntersectionData(q));
                            }
                        }
                    }
                }
                else
                {
                    Point intersection = default(Point);
                    if (GeomOperation.IntersectRays(origin, direction, start, segment.EndPoint - start, ref intersection, Tolerance) == IntersectionInfo.Intersection)
                    {
                        result.Add(new IntersectionData(intersection));
                    }
                }

                start = segment.EndPoint;
            }
        }
    }
}
