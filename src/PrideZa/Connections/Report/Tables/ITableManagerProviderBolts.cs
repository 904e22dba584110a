/*
 * Builds the bolts table manager; it takes no arguments, so its data must come from the
 * implementation.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables;

public interface ITableManagerProviderBolts
{
	ReportTableManager GetBolts();
}
