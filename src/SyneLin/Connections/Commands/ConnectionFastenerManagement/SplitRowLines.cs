/*
 * Holds three polylines, before, on the member and after, plus a row distance and plate relative
 * position; the constructor sets nothing, so all start null or zero.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
    class SplitRowLines
    {
        public IPolyLine3D Before { get; set; }
        public IPolyLine3D MemberLine { get; set; }
        public IPolyLine3D After { get; set; }

        public double RowDistance { get; set; }
        public double PlateRelativePosition { get; set; }

        public SplitRowLines()
        {
            
        }
    }
}
