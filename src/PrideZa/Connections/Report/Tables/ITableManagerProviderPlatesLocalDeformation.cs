/*
 * Builds the plate local deformation table manager; no input is passed.
 */
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderPlatesLocalDeformation
	{
		ReportTableManager GetPlatesLocalDeformation();
	}
}
