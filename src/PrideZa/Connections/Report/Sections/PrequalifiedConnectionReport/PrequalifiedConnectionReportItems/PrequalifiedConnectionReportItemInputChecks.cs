/*
 * Row type that adds a description text, empty by default, to the inherited check status.
 */
#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems
{
	internal class PrequalifiedConnectionReportItemInputChecks : PrequalifiedConnectionReportItemBase
	{
		public string Description { get; set; } = string.Empty;
	}
}
