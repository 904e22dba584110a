namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// Names of the applications that use the shared settings, as the menu shows and compares them.
	/// </summary>
	public static class StringApplications
	{
		public const string Connection = "Connection";
		public const string Member = "Member";
		public const string Detail = "Detail";
		public const string Checkbot = "Checkbot";
		public const string RCS = "RCS";
	}
}
