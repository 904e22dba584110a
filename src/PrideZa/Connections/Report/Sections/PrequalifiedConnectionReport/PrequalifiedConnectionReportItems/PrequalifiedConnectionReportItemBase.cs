/*
 * Base for prequalification report rows, carrying the boolean check status they share.
 */
#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems
{
	internal class PrequalifiedConnectionReportItemBase
	{
		public bool CheckStatus { get; set; }
	}
}
