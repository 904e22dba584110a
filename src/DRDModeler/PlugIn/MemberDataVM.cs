namespace DRDModeler.PlugIn
{
	/// <summary>
	/// Row of the member data table (MemberDataGrid).
	/// </summary>
	public class MemberDataVM
	{
	}
}
