/*
 * Plate shape codes marked as flags so they can be combined; Rectangular through WithFlange, and
 * Ngon through rGenPlt, are each a single bit.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Flags]
    [Serializable]
    public enum PlateShapeCode : int
    {
        Rectangular = 1,

        Triangular = 2,

        Chamfer = 4,

        Circle = 8,

        WithFlange = 16,

        /// <summary>
        /// Equals 18, the bitwise OR of Triangular (2) and WithFlange (16).
        /// </summary>
        TriangularWithFlange = 2 | 16,

        /// <summary>
        /// The values 19 to 22 are plain numbers rather than single bits: 19 is 1 | 2 | 16, so a
        /// bitwise test for Rectangular also matches Polygon.
        /// </summary>
        Polygon = 19,

        NonRegularRectangle = 20,

        Trapezoid = 21,

        CircularSegment = 22,

        Ngon = 32,

        // it is a special code used by plate editor
        OwnerShape = 64,
        Tube = 128, CircularWithReturn = 256, Area_RoundBar = 512, Area_OvalBar = 1024, Area_Ellipse = 2048, CUSTOM = 4096, rGenPlt = 8192
    }
}
