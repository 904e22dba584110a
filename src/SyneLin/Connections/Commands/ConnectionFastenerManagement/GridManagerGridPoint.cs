/*
 * Describes one grid point by column and row, with its point, a base-line point, an optional plate
 * position-hole point and its flag, a plate center point and a center-point distance.
 */
using CI.Geometry3D;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerGridPoint
	{
		public int Col { get; set; }
		public int Row { get; set; }
		public IPoint3D Point { get; set; }
		public IPoint3D BaseLine { get; set; }

		public bool UsePlatePositionHole { get; set; }
		public IPoint3D PositionHolePlatePoint { get; set; }
		public IPoint3D PlateCenterPoint { get; set; }
		public double CenterPointDistance { get; set; }
	}
}
