/*
 * Builds the column layout of the bolt check report for AISC code editions, choosing the columns
 * from the analysis type held by the TablesBase base. Fire analysis puts every column into the
 * main table, the resistances included. Fatigue analysis hands registration to a shared fatigue
 * helper. Every other analysis type keeps forces, bearing resistance and utilizations in the main
 * table and moves the grade and the tension and shear resistances into the design data table.
 * Resistance headers take their symbol form from the steel code edition, and the detailing column
 * follows a setting read once at construction.
 */
namespace PrideZa.Connections.Report.Tables.AISC;

using System;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.Connections.Report.Tools;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.ReportTools;


/// <summary>
/// Registers columns on the table manager inherited from TablesBase and hands that same manager
/// back to the caller; it keeps no result data of its own.
/// </summary>
internal class BoltTablesAISC : TablesBase, ITableManagerProviderBolts
{
    private readonly IConnectionChecksResourceProvider resourceProvider;

    private readonly ICodeReferenceProvider referenceProvider;

    private readonly ICodeEditionData codeEdition;

    /// <summary>
    /// Copy of the detailing switch from the US steel settings, taken once in the constructor, so
    /// later changes to those settings do not reach tables built by this instance.
    /// </summary>
    private readonly bool isDetailing;

    public BoltTablesAISC(
      ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType,
      CultureInfo cultureInfo,
      SteelUS steelSettings,
      IConnectionChecksResourceProvider connectionChecksResourceProvider,
      ICodeReferenceProvider codeReferenceProvider,
      ICodeEditionData codeEditionData)
      : base(analysisType, cultureInfo)
    {
      resourceProvider = connectionChecksResourceProvider;
      referenceProvider = codeReferenceProvider;
      codeEdition = codeEditionData;
      // steelSettings is dereferenced through four levels here, so a null settings object or a
      // null at any level throws during construction rather than when the table is built.
      this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
    }

    /// <summary>
    /// Returns the inherited manager after adding columns to it. The three header strings are built
    /// before branching because the fire and default branches both use them.
    /// </summary>
    public ReportTableManager GetBolts()
    {
      // Each header joins the subscript "n" with a lower-cased resource word under R, for example
      // "n,tension". The edition-specific helper then wraps that symbol for the selected steel
      // code edition.
      string tensionResistanceHeader = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("R", "n" + "," + Resources.Tension.ToLower()), this.codeEdition.SteelEdition);
      string shearResistanceHeader = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("R", "n" + "," + Resources.Shear.ToLower()), this.codeEdition.SteelEdition);
      string bearingResistanceHeader = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("R", "n" + "," + Resources.Bearing.ToLower()), this.codeEdition.SteelEdition);
      // Fire branch: main table only, with the fire temperature column after the grade and all
      // three resistances next to the forces. No design data columns are registered in this
      // branch.
      if (IsAnalysisTypeFIR)
      {
        this.RepTabMan.RegCol(new ColNameHead("Item", this.resourceProvider, TableType.MainTable), new ColValue("Name", scc));
        this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.resourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", scc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", this.resourceProvider, TableType.MainTable), new ColValue("FireTemperature", temp));
        this.RepTabMan.RegCol(new ColNameHead("Loads", this.resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t"), "BoltTensionForce", this.resourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V"), "BoltShearForce", this.resourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
        // Tension and shear resistance headers carry a steel code reference from the reference
        // provider, while the bearing resistance header is registered without one.
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(tensionResistanceHeader), "BoltTensionResistanceAISC", this.referenceProvider.GetSteel(ReferenceSteel.BoltTensileStrength), this.resourceProvider, TableType.MainTable), new ColValue("BoltTensionResistance", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(shearResistanceHeader), "BoltShearResistanceAISC", this.referenceProvider.GetSteel(ReferenceSteel.BoltShearStrength), this.resourceProvider, TableType.MainTable), new ColValue("BoltShearResistance", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(bearingResistanceHeader), "BoltBearingResistanceAISC", this.resourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", this.resourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", chc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", this.resourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", this.resourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", chc));
        // The detailing column goes through RegBaseCol with the stored detailing flag, unlike the
        // other columns, which use RegCol without a flag.
        this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.resourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), this.isDetailing);
        this.RepTabMan.RegCol(new ColNameHead("Status", this.resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
      }
      else if (IsAnalysisTypeFAT)
        FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(this.RepTabMan, this.resourceProvider);
      else
      {
        // Default branch: the same main-table columns as fire, except the temperature column and
        // the tension and shear resistances, which are registered below under the design data
        // table instead.
        this.RepTabMan.RegCol(new ColNameHead("Item", this.resourceProvider, TableType.MainTable), new ColValue("Name", scc));
        this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.resourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", scc));
        this.RepTabMan.RegCol(new ColNameHead("Loads", this.resourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t"), "BoltTensionForce", this.resourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V"), "BoltShearForce", this.resourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(bearingResistanceHeader), "BoltBearingResistanceAISC", this.resourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", this.resourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", chc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", this.resourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", this.resourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", chc));
        this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.resourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), this.isDetailing);
        this.RepTabMan.RegCol(new ColNameHead("Status", this.resourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
        // Design data rows read BoltAssemblyName again, so the grade appears both in the main
        // table and in the design data table.
        this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.resourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(tensionResistanceHeader), "BoltTensionResistanceAISC", this.referenceProvider.GetSteel(ReferenceSteel.BoltTensileStrength), this.resourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", fc));
        this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol(shearResistanceHeader), "BoltShearResistanceAISC", this.referenceProvider.GetSteel(ReferenceSteel.BoltShearStrength), this.resourceProvider, TableType.DesignData), new ColValue("BoltShearResistance", fc));
      }
      return this.RepTabMan;
    }
}
