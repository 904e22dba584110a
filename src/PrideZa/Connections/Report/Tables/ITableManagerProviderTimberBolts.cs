/*
 * Builds the timber bolts table manager; no input is passed.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderTimberBolts
	{
		ReportTableManager GetTimberBolts();
	}
}
