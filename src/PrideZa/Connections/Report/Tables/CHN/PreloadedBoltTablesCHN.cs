/*
 * Builds the column layout of the preloaded bolt check table for the CHN report. It takes no
 * results, so the same columns are always registered. Forces, utilizations, detailing and status
 * go to the main table; grade, resistances, preload and friction go to the design data table. The
 * detailing column is the only one registered through RegBaseCol, and it receives the detailing
 * setting read from the CHN steel settings given to the constructor.
 */
namespace PrideZa.Connections.Report.Tables.CHN
{
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
    using ConModeler.ConnectionPlugIn;

    /// <summary>
    /// The base BoltsPreloadedTables based on general template. Values are set according to the report settings which is class created by the GUI profile.
    /// </summary>
    internal class PreloadedBoltTablesCHN : TablesBase, ITableManagerProviderPreloadedBolts
    {
        /// <summary>
        /// Read only for its detailing setting when the detailing column is registered.
        /// </summary>
        private readonly SteelCHN steelSettings;
        /// <summary>
        /// Gives the resource texts for every header in both tables.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        /// <summary>
        /// The steel settings must reach down to AnalysisGeneral, because GetPreloadedBolts reads
        /// Detailing through that chain of properties.
        /// </summary>
        public PreloadedBoltTablesCHN(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, SteelCHN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.steelSettings = steelSettings;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <inheritdoc />>
        public ReportTableManager GetPreloadedBolts()
        {
            this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.scc));
            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.scc));
            // Bolt tension and shear forces use the same formatter as the resistance columns in
            // the design data table below.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", this.fc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "v"), "BoltShearForcePre", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", this.fc));
            // The tension, shear and combined tension and shear utilizations come in that order,
            // and all three use the same formatter.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", this.chc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShear", this.chc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearCHN", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", this.chc));
            // The detailing setting is read at each call, so the value current in the settings at
            // that moment is passed on.
            var detailing = this.steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
            // Unlike the other columns, this one is registered with RegBaseCol and also receives
            // the detailing setting. Its value is formatted with the yes or no formatter.
            this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", this.bYNc), detailing);
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.csc));
            // The columns from here on belong to the design data table, starting with the bolt
            // assembly grade.
            this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", this.scc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "t", "b"), "BoltTensionResistanceCHN", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", this.fc));
            // The preload force and the slip resistance coefficient sit between the tension and
            // shear resistances.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P"), "PreloadedForceCHN", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltPreloadedForce", this.fc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("μ"), "FrictionCoefficientPboltCHN", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("SlipResistanceCoeff", this.cc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "v", "b"), "BoltShearResistanceCHN", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistance", this.fc));
            return this.RepTabMan;
        }
    }
}
