namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate check result of the AS report, with the columns the report names.
	/// </summary>
	public class PlateMainDataAUS : PlateCheckResData
	{
		public double Fy { get; set; }

		public double PlateThickness { get; set; }

		public double CfForHss { get; set; }

		public double MaxEquivalentStress { get; set; }

		public double MaxStrainPlastic { get; set; }
	}
}
