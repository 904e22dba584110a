/*
 * Collects per-column plate data: column numbers, plate IDs, side flags relative to the featured
 * plate, a one-row flag and a list of point indexes; the constructor creates that list empty,
 * while ColumnPlateIds stays null.
 */
using System.Collections.Generic;

namespace SyneLin.Connections.Commands.ConnectionFastenerManagement
{
	public class GridManagerPlatesColumnData
	{
		public GridManagerPlatesColumnData()
		{
			IndexesOfPointsSimilarTo99 = new List<int>();
		}

		public int ColumnNumber { get; set; }
		public int LastColumnNumber { get; set; }
		public List<int> IndexesOfPointsSimilarTo99 { get; set; }
		public bool IsOnlyOneRow { get; set; }
		public List<int> ColumnPlateIds { get; set; }
		public bool OnTheLeftSideOfTheFeaturedPlate { get; set; }
		public bool OnTheRightSideOfTheFeaturedPlate { get; set; }
	}
}
