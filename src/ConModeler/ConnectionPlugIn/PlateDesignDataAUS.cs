namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Plate design data of the AS report, with the columns the report names.
	/// </summary>
	public class PlateDesignDataAUS : PlateCheckResData
	{
		public double Fy { get; set; }

		public double SigmaLim { get; set; }
	}
}
