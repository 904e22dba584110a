/*
 * Builds the column layout of the buckling results table: GetBuckling registers three columns on
 * the RepTabMan inherited from TablesBase and returns that manager. Each column pairs a header,
 * whose text comes from the resource provider by key, with the name of a row property and the
 * converter that formats its value.
 */
using System.Globalization;
using System.Windows.Data;

using CI.Common.UnitConverters;
using GALVENO.UI.Common.Converters;

using ConModeler.ConnectionPlugIn;

using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.Common
{
  internal class BucklingTables : TablesBase, ITableManagerProviderBuckling
  {
    IConnectionChecksResourceProvider resourceProvider;

    readonly IValueConverter integerToString;

    public BucklingTables(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
      // The shape index is an integer, so it gets its own converter here instead of one of the
      // base class converters such as scc or cc.
      this.integerToString = new CI.Common.UnitConverters.IntegerToStringConverter();

    }

    public ReportTableManager GetBuckling()
    {
      RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      // The header key and the bound property name are independent: "ShapeCaption" supplies the
      // heading, and "ShapeInx" names the property whose value fills the column.
      RepTabMan.RegCol(new ColNameHead("ShapeCaption", resourceProvider, TableType.MainTable), new ColValue("ShapeInx", integerToString));
      RepTabMan.RegCol(new ColNameHead("Factor", resourceProvider, TableType.MainTable), new ColValue("BuckligLoadCoefficient", cc));

      return RepTabMan;
    }

  }
}
