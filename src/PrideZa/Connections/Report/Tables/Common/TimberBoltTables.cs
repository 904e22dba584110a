/*
 * Registers the timber bolt table columns on the inherited RepTabMan: item, grade, load case, bolt
 * shear force and angle. It returns that manager. Unlike the fatigue tables, it adds no check
 * status column.
 */
using System.Globalization;

using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;

using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.Common
{
  internal class TimberBoltTables : TablesBase, ITableManagerProviderTimberBolts
  {
    IConnectionChecksResourceProvider resourceProvider;

    public TimberBoltTables(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      this.resourceProvider = connectionChecksResourceProvider;
    }

    public ReportTableManager GetTimberBolts()
    {
      RepTabMan.RegCol(new ColNameHead("Item", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      // Grade column
      RepTabMan.RegCol(new ColNameHead("GradeCaption", resourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", scc));
      RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      // Shear force V is formatted with fc, and the angle α is formatted with an. Both converters
      // come from TablesBase.
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V"), "BoltShearForce", resourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("α"), "AngleTimb", resourceProvider, TableType.MainTable), new ColValue("Angle", an));

      return RepTabMan;
    }
  }
}
