using CI.Geometry3D;

namespace HelperMethods
{
    /// <summary>
    /// Helpers of the anchor geometry in the horizontal X/Z plane (Y is vertical).
    /// </summary>
    public static class AuxiliaryMethods
    {
        /// <summary>The vector turned half round the vertical axis: its horizontal components negated.</summary>
        public static Vector3D GetHorizontalChordPoint(Vector3D v)
        {
            return new Vector3D(-v.DirectionX, v.DirectionY, -v.DirectionZ);
        }
    }
}
