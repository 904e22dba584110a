/*
 * Registers the seven columns of the plate local deformation table on the inherited RepTabMan and
 * returns it. The columns are plate name, reference size, load case, maximum deformation, limit
 * deformation, the deformation ratio and check status. Size, deformation and limit are all lengths
 * and share plc. The ratio uses chc, and status uses csc.
 */
using System.Globalization;

using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;

using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.Common
{
  internal class PlateLocalDeformationTables : TablesBase, ITableManagerProviderPlatesLocalDeformation
  {
    IConnectionChecksResourceProvider resourceProvider;

    public PlateLocalDeformationTables(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      this.resourceProvider = connectionChecksResourceProvider;
    }

    public ReportTableManager GetPlatesLocalDeformation()
    {
      RepTabMan.RegCol(new ColNameHead("Name", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      // The d0 reference size binds the Csize property. Its header symbol also forms the
      // denominator of the δ/d0 ratio heading further on.
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("d", "0"), "CssSize", resourceProvider, TableType.MainTable), new ColValue("Csize", plc));
      RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("δ"), "Sdef", resourceProvider, TableType.MainTable), new ColValue("MaxDeformation", plc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("δ", "lim"), "AllDef", resourceProvider, TableType.MainTable), new ColValue("LimitDeformation", plc));
      // The ratio is read from MaxDeformationRatio, not computed from the two deformation columns.
      // It goes through chc instead of a length converter.
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("δ/d", "0"), "RelativeDeformation", resourceProvider, TableType.MainTable), new ColValue("MaxDeformationRatio", chc));
      RepTabMan.RegCol(new ColNameHead("CheckStatus", resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));

      return RepTabMan;
    }
  }
}
