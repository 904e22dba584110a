namespace DRDModeler.Report.HtmlReport.Chapters
{
	/// <summary>
	/// Columns shared by the check rows of the report: material, item name, the checks, the check
	/// value with its OK/not OK text and the position of the checked point.
	/// </summary>
	internal abstract class CheckResDataBaseVM
	{
		public string Material { get; set; }

		public string Name { get; set; }

		public double SigmaCheck { get; set; }

		public double EpsCheck { get; set; }

		public double CheckValue { get; set; }

		public string CheckStatus { get; set; }

		public double PositionX { get; set; }

		public double PositionY { get; set; }

		public double PositionZ { get; set; }
	}
}
