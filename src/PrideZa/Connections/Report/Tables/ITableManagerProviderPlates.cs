/*
 * Builds the plate table manager from two lists: plate check results, and a separate list of
 * design data results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderPlates
	{
		ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults);
	}
}
