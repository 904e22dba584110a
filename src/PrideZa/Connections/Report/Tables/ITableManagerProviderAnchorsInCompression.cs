/*
 * Builds the table manager for anchors in compression; its results arrive as BoltCheckResData, the
 * same type the anchors table takes.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderAnchorsInCompression
	{
		ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorInCompressionResults);
	}
}
