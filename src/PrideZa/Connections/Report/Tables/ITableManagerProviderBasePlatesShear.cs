/*
 * Builds the base plate shear check table manager from the given list of shear check results.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.Connections.Report.Tables
{
	public interface ITableManagerProviderBasePlatesShear
	{
		ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults);
	}
}
