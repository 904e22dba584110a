namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate design factors of the AS report, with the columns the report names.
	/// </summary>
	public class PlateDesignAUS : PlateCheckResData
	{
		public double CfForHss { get; set; }

		public double DissMatOverstrengthFactor { get; set; }

		public double Gammash { get; set; }
	}
}
