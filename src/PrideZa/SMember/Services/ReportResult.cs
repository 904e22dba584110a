namespace PrideZa.SMember.Services
{
	/// <summary>
	/// The outcome of rendering a report by IReportService.
	/// </summary>
	public class ReportResult
	{
	}
}
