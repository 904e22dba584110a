namespace CI.DataModel
{
	/// <summary>
	/// Base of the data models behind the services' views (connection view, steel service).
	/// </summary>
	public class DataModelBase
	{
	}
}
