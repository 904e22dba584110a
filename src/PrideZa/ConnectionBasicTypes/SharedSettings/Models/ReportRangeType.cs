namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Which items of the project the report takes: all of them or the selected ones.
	/// </summary>
	public enum ReportRangeType
	{
		ALL,
		SELECTED,
	}
}
