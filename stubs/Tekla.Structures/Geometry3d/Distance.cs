// Stands in for the Tekla Structures API's distance calculations (host program's API, not rebuilt).
using System;

namespace Tekla.Structures.Geometry3d
{
    public static class Distance
    {
        public static double PointToPoint(Point p1, Point p2)
        {
            double dx = p1.X - p2.X, dy = p1.Y - p2.Y, dz = p1.Z - p2.Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }
}
