namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Kind of the connection report as kept in the shared settings; NO_DEFINITION stands for a
	/// report kind that is not set.
	/// </summary>
	public enum ReportType
	{
		NO_DEFINITION,
		BRIEF,
		ONEPAGE,
		DETAILED,
	}
}
