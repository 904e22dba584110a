/*
 * Carries distance settings between an upper and a lower row: overall width, bolt row distance,
 * plate relative position, added plate height with two string fields, and an update flag.
 */
namespace SyneLin.Connections.Commands.FastenerHelpers.Model
{
	public class DistancesBetweenRows
	{
		public double OverallWidth { get; set; }
		public int UpperRow { get; set; }
		public int LowerRow { get; set; }
		public double RowBoltsDist { get; set; }
		public double PlateRelativePosition { get; set; }
		public double AddedPlateHeight { get; set; }
		public bool EnableUpdateDistances { get; set; }
		public string AddedPlateHeightCnn1 { get; set; }
		public string AddedPlateHeightCnn2 { get; set; }
	}
}
