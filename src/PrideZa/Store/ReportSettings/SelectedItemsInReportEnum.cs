namespace PrideZa.Store.ReportSettings
{
	/// <summary>Which connections the report takes: all of them or the selected ones.</summary>
	public enum SelectedItemsInReportEnum
	{
		ALL,
		SELECTED,
	}
}
