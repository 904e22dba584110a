/*
 * Builds the buckling table manager; no input is passed, so the implementation supplies the data.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables;

public interface ITableManagerProviderBuckling
{
	ReportTableManager GetBuckling();
}
