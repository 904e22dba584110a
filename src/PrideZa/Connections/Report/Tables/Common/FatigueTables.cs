/*
 * Sets up the column layouts of the fatigue check tables. FatigueTables adds columns to its
 * inherited RepTabMan for plate sections and for weld sections, using converters from TablesBase.
 * FatigueTablesHelper is static, so it adds columns to a manager passed in by the caller and
 * creates its own converter instances. The weld tables differ in the weld thickness header:
 * FatigueTables gets it through an overridable method, while the helper's plain and AISC entry
 * points each pass a fixed symbol into one shared routine.
 */
using CI.Common.UnitConverters;
using System.Globalization;

using GALVENO.UI.Common.Converters;

using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;

using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.Common
{
  internal class FatigueTables : TablesBase, ITableManagerProviderFatigue
  {
    IConnectionChecksResourceProvider resourceProvider;

    public FatigueTables(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
    }

    /// <summary>
    /// Registeration of columns for Tables with structure Generic Fatique - Sections
    /// </summary>
    public ReportTableManager GetFatigueSections()
    {
      // Item column
      RepTabMan.RegCol(new ColNameHead("Item", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      // Section column
      RepTabMan.RegCol(new ColNameHead("Section", resourceProvider, TableType.MainTable), new ColValue("PlateName", scc));
      // Length column
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "WeldLength", resourceProvider, TableType.MainTable), new ColValue("Length", plc));

      // Load case and stress columns follow the geometry columns. In each call the header caption
      // key and the bound property are separate names, so the σ max header shows the NormalStress
      // property and the plain σ header shows NormalStress2.
      RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "max"), "MaxNormalStress", resourceProvider, TableType.MainTable), new ColValue("NormalStress", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ"), "ShearStressFAT", resourceProvider, TableType.MainTable), new ColValue("ShearStress", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ", "max"), "MaxShearStress", resourceProvider, TableType.MainTable), new ColValue("ShearStress2", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "NormalStressFAT", resourceProvider, TableType.MainTable), new ColValue("NormalStress2", sc));
      // The check status column binds LimitCheckStatus and formats it through owc instead of a
      // number converter.
      RepTabMan.RegCol(new ColNameHead("ElasticCaption", resourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));

      return RepTabMan;
    }

    /// <summary>
    /// Registeration of columns for Tables with structure Generic Fatique - WeldSections
    /// </summary>
    public ReportTableManager GetFatigueWeldSections()
    {
      RepTabMan.RegCol(new ColNameHead("Item", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      RepTabMan.RegCol(new ColNameHead("Edge", resourceProvider, TableType.MainTable), new ColValue("JoinedItemName", scc));

      // Reads the thickness header through a virtual method, so a derived class can change the
      // symbol without re-registering any other column. The default is the same symbol that
      // RegisterTableColumnsForWelds uses.
      HeaderSymbol headerSymbol = GetWeldThicknessHeader();
      // Weld thickness uses thc and length uses plc. The two values therefore go through different
      // unit converters, even though both are dimensions.
      RepTabMan.RegCol(new ColValHead(headerSymbol, "ThroatThicknessWeld", resourceProvider, TableType.MainTable), new ColValue("DesignedThickness", thc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "WeldLength", resourceProvider, TableType.MainTable), new ColValue("Length", plc));

      RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      // The weld stress headers carry a "wf" second argument. The property bound to each column
      // comes from its own name, not from the header text. Here σ wf,max shows
      // MaxEquivalentStress, and the σ wf column shows Sigmawf.
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "wf, max"), "MaximumNormalStress", resourceProvider, TableType.MainTable), new ColValue("MaxEquivalentStress", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ", "wf"), "TauxCorresponding", resourceProvider, TableType.MainTable), new ColValue("Taux", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ", "wf, max"), "TauxMaximum", resourceProvider, TableType.MainTable), new ColValue("Tauxwf", sc));
      RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "wf"), "MaximumShearStress", resourceProvider, TableType.MainTable), new ColValue("Sigmawf", sc));     
      RepTabMan.RegCol(new ColNameHead("ElasticCaption", resourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));
      return RepTabMan;
    }

    /// <summary>
    /// Virtual hook for the weld thickness header used by GetFatigueWeldSections. Derived types may
    /// override it to return their own symbol.
    /// </summary>
    protected virtual HeaderSymbol GetWeldThicknessHeader()
    {
      return FatigueTablesHelper.GetWeldThicknessHeader();
    }

  }

  /// <summary>
  /// Registers fatigue columns on a ReportTableManager supplied by the caller, for code that does
  /// not derive from TablesBase. Every call creates new converter instances, so no state is kept
  /// between calls.
  /// </summary>
  internal static class FatigueTablesHelper
  {
    /// <summary>
    /// Bolt and anchor fatigue table: item, grade, load case, the Δσ and Δτ stress columns, and
    /// status. It has no thickness or length columns.
    /// </summary>
    public static void RegisterTableColumnsForFatigueBoltsOrAnchors(ReportTableManager tableManager, IConnectionChecksResourceProvider connectionChecksResourceProvider)
    {
      // Local converters stand in for the sc, scc and owc members that TablesBase provides to the
      // instance classes.
      CI.Common.UnitConverters.StressConverter sc = new CI.Common.UnitConverters.StressConverter();
      SpecialCharactersConverter scc = new SpecialCharactersConverter();
      BooleanToOkWarningStringConverter owc = new BooleanToOkWarningStringConverter();

      // Item column
      tableManager.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
      // Grade column
      tableManager.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", scc));

      tableManager.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("Δσ"), "NormalStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("NormalStress", sc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("Δτ"), "ShearStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ShearStress", sc));
      tableManager.RegCol(new ColNameHead("ElasticCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));
    }

    /// <summary>
    /// Uses the default weld thickness symbol. The only difference from the AISC entry point is the
    /// header passed to the shared routine.
    /// </summary>
    public static void RegisterTableColumnsForWelds(ReportTableManager tableManager, IConnectionChecksResourceProvider connectionChecksResourceProvider)
    {
      RegisterTableColumnsForWeldsCommon(tableManager, connectionChecksResourceProvider, GetWeldThicknessHeader());
    }

    public static void RegisterTableColumnsForWeldsAisc(ReportTableManager tableManager, IConnectionChecksResourceProvider connectionChecksResourceProvider)
    {
      RegisterTableColumnsForWeldsCommon(tableManager, connectionChecksResourceProvider, GetWeldThicknessHeaderAisc());
    }

    /// <summary>
    /// Shared weld column sequence. Unlike GetFatigueWeldSections, it also adds a Section column
    /// bound to PlateName, and its stress columns bind the same properties as GetFatigueSections.
    /// These are NormalStress, ShearStress, ShearStress2 and NormalStress2, not the wf weld
    /// properties.
    /// </summary>
    private static void RegisterTableColumnsForWeldsCommon(ReportTableManager tableManager, IConnectionChecksResourceProvider connectionChecksResourceProvider, HeaderSymbol weldThicknessHeader)
    {
      CI.Common.UnitConverters.StressConverter sc = new CI.Common.UnitConverters.StressConverter();
      SpecialCharactersConverter scc = new SpecialCharactersConverter();
      BooleanToOkWarningStringConverter owc = new BooleanToOkWarningStringConverter();
      ThicknessUnitConverter thc = new ThicknessUnitConverter();
      PLConverter plc = new PLConverter();

      tableManager.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
      tableManager.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider, TableType.MainTable), new ColValue("JoinedItemName", scc));
      tableManager.RegCol(new ColNameHead("Section", connectionChecksResourceProvider, TableType.MainTable), new ColValue("PlateName", scc));

      // The thickness header is whatever the caller passed in. The caption key
      // "ThroatThicknessWeld" and the DesignedThickness binding stay the same for both weld
      // variants.
      tableManager.RegCol(new ColValHead(weldThicknessHeader, "ThroatThicknessWeld", connectionChecksResourceProvider, TableType.MainTable), new ColValue("DesignedThickness", thc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("L"), "WeldLength", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Length", plc));

      tableManager.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("σ", "max"), "MaxNormalStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("NormalStress", sc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("τ"), "ShearStressFAT", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ShearStress", sc));

      tableManager.RegCol(new ColValHead(new HeaderSymbol("τ", "max"), "MaxShearStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ShearStress2", sc));
      tableManager.RegCol(new ColValHead(new HeaderSymbol("σ"), "NormalStressFAT", connectionChecksResourceProvider, TableType.MainTable), new ColValue("NormalStress2", sc));

      tableManager.RegCol(new ColNameHead("ElasticCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));
    }

    /// <summary>
    /// Default weld thickness header: symbol "T" with second argument "h".
    /// </summary>
    internal static HeaderSymbol GetWeldThicknessHeader()
    {
      return new HeaderSymbol("T", "h");
    }

    /// <summary>
    /// AISC weld thickness header: symbol "t" with second argument "w".
    /// </summary>
    internal static HeaderSymbol GetWeldThicknessHeaderAisc()
    {
      return new HeaderSymbol("t", "w");
    }
  }
}
