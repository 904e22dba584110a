namespace ConnectionEditorAnalysis
{
	/// <summary>
	/// Limit of a capacity (maximum load) analysis of the connection, one set of results each.
	/// </summary>
	public enum CapacityLimit
	{
		CapacityML1,
	}
}
