namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check result of the AS report, with the columns the report names.
	/// </summary>
	public class BoltMainDataAUS : BoltCheckResData
	{
		public double BoltTensionResistanceAUS { get; set; }

		public double BoltShearResistanceAUS { get; set; }

		public double BoltBearingResistanceAUS { get; set; }

		public double UtilizationTens { get; set; }

		public double UtilizationShear { get; set; }

		public double UtilizationTensShearAUS { get; set; }
	}
}
