using System;
using System.Windows;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Comparisons of lengths and ratios within a tolerance, and distances of 2D points to segments.
    /// </summary>
    public static class MathHelper
    {
        public static bool IsEqual(double a, double b, double tolerance = 1e-10)
        {
            return Math.Abs(a - b) <= tolerance;
        }

        public static bool AreEqual(double a, double b, double tolerance) => IsEqual(a, b, tolerance);

        /// <summary>Equal within <paramref name="relTolerance"/> of the larger magnitude.</summary>
        public static bool AreEqualRel(double a, double b, double relTolerance) => IsEqual(a, b, relTolerance * Math.Max(Math.Abs(a), Math.Abs(b)));

        public static bool IsZero(double a, double tolerance = 1e-10) => Math.Abs(a) <= tolerance;

        public static bool IsGreater(double a, double b, double tolerance) => a - b > tolerance;

        public static bool IsLesser(double a, double b, double tolerance) => b - a > tolerance;

        public static double Average(double a, double b) => (a + b) / 2;

        /// <summary>Distance of <paramref name="p"/> to the segment from <paramref name="start"/> along <paramref name="d"/> (its ends included).</summary>
        public static double GetDistancePointAndClosedSegment(ref Point start, ref Vector d, ref Point p)
        {
            double t = d.LengthSquared > 0 ? Math.Max(0, Math.Min(1, ((p - start) * d) / d.LengthSquared)) : 0;
            return (p - (start + d * t)).Length;
        }

        public static bool IsPointOnSegment(ref Point p, ref Point a, ref Point b, double tolerance)
        {
            Vector d = b - a;
            return GetDistancePointAndClosedSegment(ref a, ref d, ref p) <= tolerance;
        }
    }
}
