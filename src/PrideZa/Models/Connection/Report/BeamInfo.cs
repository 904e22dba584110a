namespace PrideZa.Models.Connection.Report
{
	/// <summary>
	/// One row of the members geometry table of the report: the member, its cross-section, its
	/// direction, pitch and rotation and its offsets.
	/// </summary>
	public class BeamInfo
	{
		public string Name { get; set; }

		public string CssName { get; set; }

		public double Alpha { get; set; }

		public double Beta { get; set; }

		public double Rx { get; set; }

		public double ExX { get; set; }

		public double ExY { get; set; }

		public double ExZ { get; set; }
	}
}
