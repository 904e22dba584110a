namespace SyneLin.Logging
{
	/// <summary>Categories a logger writes under.</summary>
	public enum LogCategories
	{
		Application,
	}
}
