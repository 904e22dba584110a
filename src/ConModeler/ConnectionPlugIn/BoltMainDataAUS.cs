namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Bolt check result of the AS report.
	/// </summary>
	public class BoltMainDataAUS : BoltCheckResData
	{
	}
}
