/*
 * Holds the start and end points of a fastener row and column, plus a minimum center point and a
 * profile polyline.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class ColinFastenerPoints
	{
		public IPoint3D RowStart { get; set; }
		public IPoint3D RowEnd { get; set; }
		public IPoint3D ColumnStart { get; set; }
		public IPoint3D ColumnEnd { get; set; }

		public IPoint3D MinCenter { get; set; }
		public IPolyLine3D Profile { get; set; }
	}
}
