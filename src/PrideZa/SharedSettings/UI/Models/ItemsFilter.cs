namespace PrideZa.SharedSettings.UI.Models
{
	/// <summary>
	/// What the settings page shows: rows matching the search phrase within the chosen section.
	/// </summary>
	public class ItemsFilter
	{
		public ItemsFilter()
		{
		}

		public ItemsFilter(string searchTerm, string sectionName)
		{
			SearchTerm = searchTerm;
			SectionName = sectionName;
		}

		public string SearchTerm { get; }

		public string SectionName { get; }
	}
}
