namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Pretensioned bolt check result as the AS report names its columns.
	/// </summary>
	public class PretensionedBoltMainDataAUS : BoltMainDataAUS
	{
		public double BoltShearForcePre { get; set; }
	}
}
