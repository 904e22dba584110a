using System;
using System.Windows;

namespace SyneLin.GeometricItems
{
    /// <summary>Plane geometry of the SVG-style <see cref="Segment"/> values.</summary>
    public static class MathExtension
    {
        /// <summary>
        /// Centre of the arc from <paramref name="start"/> to <paramref name="end"/> given by its SVG values (radius,
        /// large-arc flag, sweep flag), by the SVG rule: the centre lies on the left of the chord when the flags differ.
        /// A radius too small to span the chord is raised to half the chord. Coinciding end points give no centre: a
        /// point with NaN coordinates.
        /// </summary>
        public static Point FindArcCenter(Point start, Point end, double radius, double largeArcFlag, double sweepFlag)
        {
            double halfVecX = (start.X - end.X) / 2.0;
            double halfVecY = (start.Y - end.Y) / 2.0;
            double halfDist = Math.Sqrt(halfVecX * halfVecX + halfVecY * halfVecY);
            if (halfDist < 1e-10)
            {
                return new Point(double.NaN, double.NaN);
            }

            radius = Math.Max(Math.Abs(radius), halfDist);
            double sagitta = Math.Sqrt(Math.Max(0.0, radius * radius - halfDist * halfDist));
            if ((largeArcFlag != 0) == (sweepFlag != 0))
            {
                sagitta = -sagitta;
            }

            return new Point((start.X + end.X) / 2.0 + sagitta * halfVecY / halfDist, (start.Y + end.Y) / 2.0 - sagitta * halfVecX / halfDist);
        }
    }
}
