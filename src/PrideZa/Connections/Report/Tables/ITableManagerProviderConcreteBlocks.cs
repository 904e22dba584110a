/*
 * Builds the concrete block check table manager from a list of concrete block check results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderConcreteBlocks
	{
		ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults);
	}
}
