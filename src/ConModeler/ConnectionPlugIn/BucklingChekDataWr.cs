namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BucklingCheckData row.
	/// </summary>
	public class BucklingChekDataWr : CheckResDataWr<BucklingCheckData>
	{
		public BucklingChekDataWr(int id, BucklingCheckData data) : base(id, data)
		{
		}
	}
}
