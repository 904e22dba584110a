namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one FatigueCheckResData row.
	/// </summary>
	public class FatigueCheckResDataWr : CheckResDataWr<FatigueCheckResData>
	{
		public FatigueCheckResDataWr(int id, FatigueCheckResData data) : base(id, data)
		{
		}
	}
}
