/*
 * Records a grid cell by column and row with points before, on the member, after and at an
 * intersection.
 */
using CI.Geometry3D;

namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
    class SplitPoint
    {
        public int Col { get; set; }
        public int Row { get; set; }
        public IPoint3D Before { get; set; }
        public IPoint3D MemberPoint { get; set; }
        public IPoint3D After { get; set; }
        public IPoint3D Intersect { get; set; }
    }
}
