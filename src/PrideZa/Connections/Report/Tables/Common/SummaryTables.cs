/*
 * Registers the three columns of the check summary table on the inherited RepTabMan: name, value
 * and check status. The value column binds UnityCheckMessage as text through scc, not as a number.
 */
using System.Globalization;

using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;

using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.Common
{
  internal class SummaryTables : TablesBase, ITableManagerProviderSummary
  {
    IConnectionChecksResourceProvider resourceProvider;

    public SummaryTables(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      this.resourceProvider = connectionChecksResourceProvider;
    }

    public ReportTableManager GetSummary()
    {
      RepTabMan.RegCol(new ColNameHead("Name", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      RepTabMan.RegCol(new ColNameHead("Value", resourceProvider, TableType.MainTable), new ColValue("UnityCheckMessage", scc));
      // Check status uses csc, the same converter as the status column of the plate deformation
      // table.
      RepTabMan.RegCol(new ColNameHead("CheckStatus", resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
      return RepTabMan;
    }
  }
}
