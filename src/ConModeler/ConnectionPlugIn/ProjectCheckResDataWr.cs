namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one ProjectCheckResData row.
	/// </summary>
	public class ProjectCheckResDataWr : CheckResDataWr<ProjectCheckResData>
	{
		public ProjectCheckResDataWr(int id, ProjectCheckResData data) : base(id, data)
		{
		}

		public string Item => Data.Item;

		public string ItemInfo => Data.ItemInfo;
	}
}
