namespace GALVENO.Results
{
	/// <summary>
	/// Identifies the place (section) on a finite element member whose results are read.
	/// </summary>
	public class FEMIdent
	{
		public int Inx { get; set; }

		public int Inx2 { get; set; }
	}
}
