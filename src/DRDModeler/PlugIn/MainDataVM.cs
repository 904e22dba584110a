namespace DRDModeler.PlugIn
{
	/// <summary>
	/// Row of the overall design data table (DRDesignDataGrid).
	/// </summary>
	public class MainDataVM
	{
	}
}
