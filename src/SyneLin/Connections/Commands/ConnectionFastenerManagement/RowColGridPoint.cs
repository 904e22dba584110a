/*
 * Stores one fastener grid point by column and row with its positions, base-line point, plate
 * position-hole data and column and row point sets, and can exchange rows for columns.
 */
using CI.Geometry3D;
using SyneLin.Connections.Commands.FastenerHelpers.Model;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	/// <summary>
	/// A point in the fasteners grid
	/// </summary>
	public class RowColGridPoint
	{
		public int Col { get; set; }
		public int Row { get; set; }
		public IPoint3D Point { get; set; }
		public IPoint3D PointPlusCurrentPlatePositions { get; set; }
		public IPoint3D BaseLine { get; set; }

		public bool UsePlatePositionHole { get; set; }
		public IPoint3D PositionHolePlatePoint { get; set; }


		public ColinFastenerPoints ColFastenerPoints { get; set; }
		public ColinFastenerPoints RowFastenerPoints { get; set; }

		/// <summary>
		/// Swaps Col and Row and exchanges X and Y, not Z, between Point and BaseLine in place, so
		/// both must be non-null; e.g. Point (1,2) and BaseLine (5,6) become (5,6) and (1,2).
		/// </summary>
		public void SwapColRow()
		{
			var temp = Col;
			Col = Row;
			Row = temp;

			// BaseLine is cloned because it is overwritten before Point takes its old values.
			var tempPoint = BaseLine.Clone();
			BaseLine.Y = Point.Y;
			BaseLine.X = Point.X;
			Point.X = tempPoint.X;
			Point.Y = tempPoint.Y;
		}

		public void SwapColRowForCoeffCalc()
		{
			var temp = Col;
			Col = Row;
			Row = temp;

			// Here a null BaseLine only skips the point exchange, and the indices still swap.
			if (BaseLine != null)
			{
				var tempPoint = BaseLine.Clone();

				BaseLine.Y = Point.Y;
				BaseLine.X = Point.X;
				Point.X = tempPoint.X;
				Point.Y = tempPoint.Y;
			}
		}
	}
}
