/*
 * Defines the concrete block check columns for AISC code editions, all in the main table and the
 * same for every analysis type: item name, load case, the two areas A1 and A2, the stress, the
 * bearing strength limit, utilization and status.
 */
namespace PrideZa.Connections.Report.Tables.AISC;

using System.Collections.Generic;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.Connections.Report.Tools;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ReportTools;


internal class ConcreteBlockTablesAISC : TablesBase, ITableManagerProviderConcreteBlocks
{
    private readonly IConnectionChecksResourceProvider resourceProvider;

    private readonly ICodeEditionData codeEdition;

    public ConcreteBlockTablesAISC(
      ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType,
      CultureInfo cultureInfo,
      IConnectionChecksResourceProvider connectionChecksResourceProvider,
      ICodeEditionData codeEditionData)
      : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
      codeEdition = codeEditionData;
    }

    /// <summary>
    /// Every call registers the same eight columns into the main table, whatever the analysis type,
    /// and returns the inherited manager.
    /// </summary>
    public ReportTableManager GetConcreteBlocks(IList<ConModeler.ConnectionPlugIn.ConcreteBlockCheckResData> concreteBlockResults)
    {
      this.RepTabMan.RegCol(new ColNameHead("Item", this.resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      this.RepTabMan.RegCol(new ColNameHead("Loads", this.resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "1"), "Area1", this.resourceProvider, TableType.MainTable), new ColValue("Aeff", pllc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "2"), "Area2", this.resourceProvider, TableType.MainTable), new ColValue("Aeff2", pllc));
      // The σ column is filled from AverageStress, so the report shows the averaged block stress
      // under the MaxElementStress caption key.
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxElementStress", this.resourceProvider, TableType.MainTable), new ColValue("AverageStress", sc));
      // The bearing strength header starts as f with subscript "p,max" and passes through the
      // edition-specific helper, so its final symbol depends on the selected steel code edition.
      string routine = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("f", "p,max"), this.codeEdition.SteelEdition);
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(routine), "CrtBearingResist", this.resourceProvider, TableType.MainTable), new ColValue("CrtBearingStrength", sc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", this.resourceProvider, TableType.MainTable), new ColValue("UnityCheckStress", chc));
      this.RepTabMan.RegCol(new ColNameHead("Status", this.resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
      return this.RepTabMan;
    }
}
