/*
 * Builds two separate table managers, one for fatigue sections and one for fatigue weld sections.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables;

public interface ITableManagerProviderFatigue
{
	ReportTableManager GetFatigueSections();

	ReportTableManager GetFatigueWeldSections();
}
