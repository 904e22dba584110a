/*
 * Row for the limit-checks table, with every string empty by default. Reference combines a short
 * standard label with a chapter, while ReferenceStandard keeps the full standard name for the
 * reference list.
 */
#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems
{
	internal class PrequalifiedConnectionReportItemLimitChecks : PrequalifiedConnectionReportItemBase
	{
		public string ItemName { get; set; } = string.Empty;
		public string Value { get; set; } = string.Empty;
		public string Requirement { get; set; } = string.Empty;
		public string ReferenceStandard { get; set; } = string.Empty;
		public string ReferenceStandardShort { get; set; } = string.Empty;
		public string Reference { get; set; } = string.Empty;
	}
}
