namespace PrideZa.SharedSettings.UI
{
	public static class Constants
	{
		/// <summary>
		/// Joins the search phrase and the section name into the one filter signal the property grid
		/// gets.
		/// </summary>
		public const string Delimiter = "|";
	}
}
