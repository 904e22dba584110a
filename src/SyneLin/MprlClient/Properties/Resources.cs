namespace SyneLin.MprlClient.Properties
{
	/// <summary>
	/// Texts of the material and cross-section library client; English for every culture.
	/// </summary>
	public static class Resources
	{
		public static string NewTable => "New table";
	}
}
