namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one BasePlateShearCheckResData row.
	/// </summary>
	public class BasePlateShearCheckResDataWr : CheckResDataWr<BasePlateShearCheckResData>
	{
		public BasePlateShearCheckResDataWr(int id, BasePlateShearCheckResData data) : base(id, data)
		{
		}
	}
}
