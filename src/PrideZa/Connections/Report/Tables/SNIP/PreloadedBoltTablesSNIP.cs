/*
 * Registers the report columns for preloaded bolt check results under the SNIP rules in a single
 * layout. The analysis type given to the constructor goes to the base class, but GetPreloadedBolts
 * does not branch on it. The main table holds forces, shear resistance, shear utilization,
 * detailing and status. The design data table holds grade, preload force and friction coefficient.
 * The shared BoltCheckResData type is reached through the ICheckPreloadedBoltRes alias for the
 * nameof keys.
 */
using ConnectionCheck;
using ICheckPreloadedBoltRes = ConModeler.ConnectionPlugIn.BoltCheckResData;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.SNIP
{
    internal class PreloadedBoltTablesSNIP : TablesBase, ITableManagerProviderPreloadedBolts
    {
        private readonly SteelRU steelSettings;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public PreloadedBoltTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelRU steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.steelSettings = steelSettings;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        public ReportTableManager GetPreloadedBolts()
        {
            RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPreloadedBoltRes.Name), sCaseCont));
            RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPreloadedBoltRes.LoadCase), sCaseCont));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", force));
            // The shear force header uses BoltShearForcePre while the value still reads
            // BoltShearForce, the same value key as the ordinary bolt table.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "s"), "BoltShearForcePre", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", force));
            // Resistance is shown as N_bf, with the BoltShearResistanceSNIP header key and the
            // BoltShearResistance value. No tension resistance or tension-shear interaction column
            // is registered, so shear is the only utilization shown.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bf"), "BoltShearResistanceSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearResistance", force));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShear", unityChck));
            // As in the bolt table, the Detailing flag is the only settings value read, and it is
            // passed to RegBaseCol rather than RegCol.
            bool ckdiIsDetInput = this.steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPreloadedBoltRes.IsDetailingStatusForReportOK), c2015Chck), ckdiIsDetInput);
            RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPreloadedBoltRes.CheckStatus), chckStCont));
            RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(ICheckPreloadedBoltRes.BoltAssemblyName), sCaseCont));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "b"), "BoltPreloadedForce", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltPreloadedForce", force));
            // μ reads the SlipResistanceCoeff value under the FrictionCoefficientPbolt header key,
            // using the plain numb format.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("μ"), "FrictionCoefficientPbolt", connectionChecksResourceProvider, TableType.DesignData), new ColValue("SlipResistanceCoeff", numb));

            return RepTabMan;
        }
    }
}
