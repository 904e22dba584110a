/*
 * Builds the plate check report columns for AISC code editions, varying them by analysis type and
 * by what the passed result lists contain. Fire analysis shows the yield strength and temperature
 * in the main table and registers no design data columns. Other analysis types add a design data
 * table with material properties. Capacity design also adds factor and strain hardening columns,
 * whose symbols depend on whether the steel edition is LRFD or ASD. Fatigue analysis adds one
 * elastic limit status column to the main table.
 */
namespace PrideZa.Connections.Report.Tables.AISC;

using System.Collections.Generic;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.Connections.Report.Tools;
using System;
using System.Linq;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ReportTools;



internal class PlateTablesAISC : TablesBase, ITableManagerProviderPlates
{
    private readonly IConnectionChecksResourceProvider resourceProvider;

    private readonly ICodeEditionData codeEdition;

    public PlateTablesAISC(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeEditionData codeEditionData)
      : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
      codeEdition = codeEditionData;
    }

    public ReportTableManager GetPlates(IList<ConModeler.ConnectionPlugIn.PlateCheckResData> plateResults, IList<ConModeler.ConnectionPlugIn.PlateCheckResData> designDataResults)
    {
      // Material goes into the main table only when there is more than one design data row. For
      // example, two rows show it per plate, while one row leaves it to the design data table
      // alone. A null list throws here.
      bool showMaterialInMainTable = designDataResults.Count > 1;
      // A single plate flagged for HSS reduction is enough to add the Cf column for all plates; an
      // empty list gives false.
      bool anyHssReduction = plateResults.Any<ConModeler.ConnectionPlugIn.PlateCheckResData>(p => p.IsHSSReduction);
      this.RepTabMan.RegCol(new ColNameHead("Name", resourceProvider, TableType.MainTable), new ColValue("Name", scc));
      if (showMaterialInMainTable)
        this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", resourceProvider, TableType.MainTable), new ColValue("MaterialName", scc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", resourceProvider, TableType.MainTable), new ColValue("Thickness", thc));
      if (IsAnalysisTypeFIR)
      {
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", resourceProvider, TableType.MainTable), new ColValue("FireTemperature", temp));
        if (anyHssReduction)
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", resourceProvider, TableType.MainTable), new ColValue("Cf", cc));
        // Under fire the yield strength column is labelled Fy(T) with an empty subscript, but it
        // reads the same MaterialFy field as the design data Fy column.
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Fy(T)", string.Empty), "Fy", resourceProvider, TableType.MainTable), new ColValue("MaterialFy", sc));
      }
      this.RepTabMan.RegCol(new ColNameHead("Loads", resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "Ed"), "MaxEquivalentStress", resourceProvider, TableType.MainTable), new ColValue("MaxStress", sc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", resourceProvider, TableType.MainTable), new ColValue("MaxStrain", chc));
      this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", resourceProvider, TableType.MainTable), new ColValue("ContactStress", sc));
      if (IsAnalysisTypeFAT)
        this.RepTabMan.RegCol(new ColNameHead("ElasticCaption", resourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));
      this.RepTabMan.RegCol(new ColNameHead("Status", resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
      // Design data columns are skipped for fire, so within one call the Cf column appears in at
      // most one of the two tables.
      if (!IsAnalysisTypeFIR)
      {
        this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", resourceProvider, TableType.DesignData), new ColValue("MaterialName", scc));
        if (anyHssReduction)
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", resourceProvider, TableType.DesignData), new ColValue("Cf", cc));
        // The two symbol helpers are called only inside capacity design branches. Their
        // NotImplementedException, for editions that are neither LRFD nor ASD, can therefore only
        // be raised in capacity design.
        if (IsAnalysisTypeCD)
        {
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(this.SafetyFactorSymbol()), "SafetyFactor", resourceProvider, TableType.DesignData), new ColValue("MaterialSafetyFactor", cc));
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(this.OverstrengthFactorSymbol()), "DissMatOverstrengthFactor", resourceProvider, TableType.DesignData), new ColValue("OverstrengthFactor", cc));
        }
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y"), "Fy", resourceProvider, TableType.DesignData), new ColValue("MaterialFy", sc));
        if (IsAnalysisTypeCD)
        {
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y,FEM"), "FyFEM", resourceProvider, TableType.DesignData), new ColValue("MaterialFyForCapacityDesign", sc));
          this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "pr"), "Gammash", resourceProvider, TableType.DesignData), new ColValue("StrainHardeningFactor", cc));
        }
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", resourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", chc));
      }
      return this.RepTabMan;
    }

    /// <summary>
    /// Returns Φ for LRFD and Ω for ASD, checking LRFD first; any other edition throws.
    /// </summary>
    private string SafetyFactorSymbol()
    {
      if (codeEdition.SteelEdition.IsLRFD())
        return "Φ";
      if (!codeEdition.SteelEdition.IsASD())
        throw new NotImplementedException();
      return "Ω";
    }

    private string OverstrengthFactorSymbol()
    {
      if (codeEdition.SteelEdition.IsLRFD())
        return ProtocolHelpers.WriteSubscriptValue("R", "y");
      if (!codeEdition.SteelEdition.IsASD())
        throw new NotImplementedException();
      // For ASD the overstrength symbol becomes R_y divided by α_s, written with subscripts, while
      // LRFD uses R_y alone.
      return ProtocolHelpers.WriteSubscriptValue("R", "y") + "/" + ProtocolHelpers.WriteSubscriptValue("α", "s");
    }
}
