/*
 * Builds the welds table manager from WeldCheckResDataAdapter items rather than raw weld check
 * results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderWelds
	{
		ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults);
	}
}
