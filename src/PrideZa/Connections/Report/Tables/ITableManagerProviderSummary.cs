/*
 * Builds the check summary table manager; no input is passed.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderSummary
	{
		ReportTableManager GetSummary();
	}
}
