namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one PlateCheckResData row.
	/// </summary>
	public class PlateCheckResDataWr : CheckResDataWr<PlateCheckResData>
	{
		public PlateCheckResDataWr(int id, PlateCheckResData data) : base(id, data)
		{
		}
	}
}
