/*
 * Builds the preloaded bolts table manager; no input is passed.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderPreloadedBolts
	{
		ReportTableManager GetPreloadedBolts();
	}
}
