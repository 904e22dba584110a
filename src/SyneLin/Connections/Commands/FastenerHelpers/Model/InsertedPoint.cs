/*
 * Pairs an inserted point with an intersected point under an integer reference number.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
    class InsertedPoint
    {
        public IPoint3D InsertedP { get; set; }
        public IPoint3D IntersectedP { get; set; }
        public int RefNumber { get; set; }
    }
}
