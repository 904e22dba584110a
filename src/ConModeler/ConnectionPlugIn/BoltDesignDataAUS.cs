namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt design data of the AS report, with the columns the report names.
	/// </summary>
	public class BoltDesignDataAUS : BoltCheckResData
	{
		public double BoltTensionResistanceAUS { get; set; }

		public double BoltShearResistanceAUS { get; set; }
	}
}
