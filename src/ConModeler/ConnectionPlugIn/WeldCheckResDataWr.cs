namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one WeldCheckResData row.
	/// </summary>
	public class WeldCheckResDataWr : CheckResDataWr<WeldCheckResData>
	{
		public WeldCheckResDataWr(int id, WeldCheckResData data) : base(id, data)
		{
		}
	}
}
