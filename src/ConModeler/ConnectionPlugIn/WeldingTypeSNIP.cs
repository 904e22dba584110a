namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Code setting of the SNiP (RUS) checks, handed on to the mesh setup as its int value; no
	/// code here names a particular value.
	/// </summary>
	public enum WeldingTypeSNIP
	{
	}
}
