/*
 * Builds the anchors check table manager from a list of anchor bolt check results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderAnchors
	{
		ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults);
	}
}
