namespace PrideZa.Helpers
{
	/// <summary>How a project came to be, as reported to analytics by its name.</summary>
	public enum ProjectCreationMethod
	{
		CreatedManually,
		LoadedFromFile
	}
}
