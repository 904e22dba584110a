using System;
using CI.Geometry3D;

namespace HelperMethods
{
    public static class MathExtentions
    {
        /// <summary>The unit vector of <paramref name="v"/>.</summary>
        public static Vector3D GetNormalization(Vector3D v)
        {
            return v.Normalize;
        }

        public static bool EqualWithDelta(this double a, double b, double delta)
        {
            return Math.Abs(a - b) <= delta;
        }
    }
}
