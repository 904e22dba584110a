namespace PrideZa.Store.ReportSettings
{
	/// <summary>The kind of connection report chosen in the report settings.</summary>
	public enum TypeOfReportEnum
	{
		BRIEF,
		ONEPAGE,
		DETAILED,
	}
}
