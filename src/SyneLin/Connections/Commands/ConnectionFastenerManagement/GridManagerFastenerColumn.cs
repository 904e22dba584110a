/*
 * Pairs an integer column index with a 3D polyline.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerFastenerColumn
	{
		public int Col { get; set; }

		public IPolyLine3D PolyLine3D { get; set; }
	}
}
