/*
 * Registers the report table columns for ordinary bolt check results under the SNIP rules,
 * choosing one of three layouts by the inherited analysis type flags. Each column pairs a header
 * with a ColValue. The header is built from a resource key through
 * connectionChecksResourceProvider, or from a HeaderSymbol. The ColValue names a result property
 * and one of the inherited formats such as force or unityChck. Columns go into the inherited
 * RepTabMan, split between TableType.MainTable and TableType.DesignData, and GetBolts returns that
 * same manager.
 */
using ConnectionCheck;
using ICheckBoltRes = ConModeler.ConnectionPlugIn.BoltCheckResData;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.SNIP
{
    /// <summary>
    /// Both fields are set once in the constructor. RepTabMan, the formats and the IsAnalysisType
    /// flags are not declared here and come from TablesBase.
    /// </summary>
    internal class BoltTablesSNIP : TablesBase, ITableManagerProviderBolts
    {
        /// <summary>
        /// Only the default branch of GetBolts reads this, and only for its Detailing flag.
        /// </summary>
        private readonly SteelRU steelSettings;
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public BoltTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelRU steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.steelSettings = steelSettings;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        public ReportTableManager GetBolts()
        {
            // In the fire layout the θ temperature column follows the grade. Every column,
            // including the tension, shear and bearing resistances, stays in the main table. There
            // is no Detailing column and nothing in the design data table.
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.Name), sCaseCont));
                RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.BoltAssemblyName), sCaseCont));
                // The θ header and value both take the FireTemperature property name through
                // nameof, and the value uses the temperature format.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), nameof(ICheckBoltRes.FireTemperature), connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.FireTemperature), temperature));
                RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.LoadCase), sCaseCont));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "s"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", force));
                // Header keys carry a SNIP suffix while the value key does not, so
                // BoltTensionResistanceSNIP labels the BoltTensionResistance value. Value keys
                // written as string literals rather than nameof are not checked by the compiler
                // against the result type.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bt"), "BoltTensionResistanceSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionResistance", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bs"), "BoltShearResistanceSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearResistance", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bp"), "BoltBearingResistanceSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", unityChck));
                // Shear utilization reads UnityCheckShearMax here and in the default layout,
                // whereas the preloaded bolt table reads UnityCheckShear.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", unityChck));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", unityChck));
                RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.CheckStatus), chckStCont));
            }
            else if (IsAnalysisTypeFAT)
            {
                // Bolts and anchors are registered in the same way in FatigueTablesHelper
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, this.connectionChecksResourceProvider);
            }
            else
            {
                // This is the default layout for every analysis type other than fire and fatigue.
                // The main table keeps forces, bearing resistance and utilizations, while the
                // tension and shear resistances move to the design data table.
                RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.Name), sCaseCont));
                RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.BoltAssemblyName), sCaseCont));
                RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.LoadCase), sCaseCont));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "s"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bp"), "BoltBearingResistanceSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", unityChck));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", unityChck));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearSNIP", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", unityChck));
                // The Detailing flag is the only value read from the steel settings. It goes to
                // RegBaseCol as a third argument, unlike every other column, which is registered
                // through RegCol.
                bool c2015IsDetailing = this.steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
                RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.IsDetailingStatusForReportOK), c2015Chck), c2015IsDetailing);
                RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckBoltRes.CheckStatus), chckStCont));
                // Grade is registered a second time here under the same GradeCaption key, this
                // time for the design data table, so it appears in both tables.
                RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(ICheckBoltRes.BoltAssemblyName), sCaseCont));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bt"), "BoltTensionResistanceSNIP", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", force));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "bs"), "BoltShearResistanceSNIP", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistance", force));
            }

            // Every branch, fatigue included, ends here and returns the inherited manager with its
            // columns registered.
            return RepTabMan;
        }
    }
}
