namespace SyneLin.WsBase.Settings
{
	/// <summary>Names of the categories of the application settings registry.</summary>
	public static class RegistryCategoryNames
	{
		public static string ConnectionPlugIn() => "ConnectionPlugIn";
	}
}
