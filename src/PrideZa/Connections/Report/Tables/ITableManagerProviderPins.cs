/*
 * Builds the pin check table manager from the given list of pin check results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderPins
	{
		ReportTableManager GetPins(IList<PinCheckResData> pinResults);
	}
}
