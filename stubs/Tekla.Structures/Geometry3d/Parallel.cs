// Stands in for the Tekla Structures API's parallelism tests (host program's API, not rebuilt).
using System;

namespace Tekla.Structures.Geometry3d
{
    public static class Parallel
    {
        private const double AngularEpsilon = 1e-6;

        /// <summary>True when the two vectors point the same or opposite ways.</summary>
        public static bool VectorToVector(Vector v1, Vector v2)
        {
            double l = v1.GetLength() * v2.GetLength();
            if (l == 0.0)
            {
                return false;
            }

            return Vector.Cross(v1, v2).GetLength() / l < AngularEpsilon;
        }
    }
}
