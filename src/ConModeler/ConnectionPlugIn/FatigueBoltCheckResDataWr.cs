namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one FatigueBoltCheckResData row.
	/// </summary>
	public class FatigueBoltCheckResDataWr : CheckResDataWr<FatigueBoltCheckResData>
	{
		public FatigueBoltCheckResDataWr(int id, FatigueBoltCheckResData data) : base(id, data)
		{
		}
	}
}
