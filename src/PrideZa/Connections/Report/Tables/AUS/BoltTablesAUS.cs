/*
 * Builds the AUS bolt check report by registering header and value column pairs on the report
 * table manager inherited from TablesBase, then returning that manager. The constructor keeps the
 * resource provider, which every header receives, and copies the detailing flag from the steel
 * settings. GetBolts then picks one of three column layouts by analysis type. Fire analysis gets a
 * single main table that holds the temperature and all three resistances. Fatigue hands
 * registration to FatigueTablesHelper. Every other type gets a main table plus a design-data table
 * holding the tension and shear resistances.
 */
using ConModeler.ConnectionPlugIn;

using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

using PrideZa.Connections.Report.Helpers;

using PrideZa.Connections.Report.Providers;

using PrideZa.Connections.Report.Tables.Common;



namespace PrideZa.Connections.Report.Tables.AUS
{
    /// <summary>

    /// Provides tables related to bolts.

    /// </summary>

    internal class BoltTablesAUS : TablesBase, ITableManagerProviderBolts

    {

        /// <summary>

        /// Resource provider for connection checks.

        /// </summary>

        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;



        /// <summary>

        /// Indicates whether the detailing is enabled.

        /// </summary>

        private readonly bool isDetailing;



        /// <summary>

        /// Initializes a new instance of the <see cref="BoltTablesAUS"/> class.

        /// </summary>

        /// <param name="analysisType">Analysis type.</param>

        /// <param name="cultureInfo">Culture information.</param>

        /// <param name="steelSettings">The <see cref="SteelAUS"/>.</param>

        /// <param name="connectionChecksResourceProvider">Resource provider for connection checks.</param>

        public BoltTablesAUS(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, SteelAUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)

            : base(analysisType, cultureInfo)

        {

            // Stored without a null check and passed to every header built in GetBolts.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;

            // Read once here and kept as a bool copy, so later changes to steelSettings do not
            // reach the detailing column. Every link of the
            // CalculationCommon.Analysis.AnalysisGeneral chain must be non-null, or construction
            // throws NullReferenceException.
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;

        }



        /// <summary>

        /// Gets the bolts.

        /// </summary>

        /// <returns>The report table manager for bolts.</returns>

        public ReportTableManager GetBolts()

        {

            // Branches are checked in order, fire first. Only the final branch registers the
            // detailing column and the design-data columns, so fire and fatigue reports have
            // neither.
            if (this.IsAnalysisTypeFIR)

            {

                // Main

                this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.Name), scc));

                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltAssemblyName), scc));

                // This column appears only in the fire layout, where the temperature sits between
                // the grade and the load case.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03B8"), nameof(BoltDesignDataAUS.FireTemperature), this.connectionChecksResourceProvider), new ColValue(nameof(BoltDesignDataAUS.FireTemperature), temp));
                this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.LoadCase), scc));

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N*", "tf"), nameof(BoltMainDataAUS.BoltTensionForce), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltTensionForce), fc));

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*", "f"), nameof(BoltMainDataAUS.BoltShearForce), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltShearForce), fc));

                // In this layout the tension, shear and bearing resistances all stay in the main
                // table; the default branch moves tension and shear to the design-data table.
                // Header and value use separate nameof targets: the header key is
                // BoltTensionResistanceAUS and the value is BoltTensionResistance. Since nameof
                // yields only the member name, renaming one side does not change the other.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "tf"), nameof(BoltMainDataAUS.BoltTensionResistanceAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltTensionResistance), fc));

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "f"), nameof(BoltMainDataAUS.BoltShearResistanceAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltShearResistance), fc));

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "b"), nameof(BoltMainDataAUS.BoltBearingResistanceAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltBearingResistance), fc));
                // Utilization headers are keyed by the Utilization* members, while their values
                // come from the UnityCheck* and InteractionTensionShear members. Shear shows
                // UnityCheckShearMax.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), nameof(BoltMainDataAUS.UtilizationTens), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.UnityCheckTension), chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), nameof(BoltMainDataAUS.UtilizationShear), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.UnityCheckShearMax), chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), nameof(BoltMainDataAUS.UtilizationTensShearAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.InteractionTensionShear), chc));

                this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.CheckStatus), csc));

            }
            else if (this.IsAnalysisTypeFAT)
            {
                // Fatigue reports get whatever columns the shared helper registers on this same
                // manager; no AUS-specific bolt columns are added here.
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(this.RepTabMan, this.connectionChecksResourceProvider);
            }
            else
            {

                // Main

                this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.Name), scc));

                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltAssemblyName), scc));

                this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.LoadCase), scc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N*", "tf"), nameof(BoltMainDataAUS.BoltTensionForce), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltTensionForce), fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*", "f"), nameof(BoltMainDataAUS.BoltShearForce), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltShearForce), fc));
                // Only the bearing resistance stays in the main table in this layout; the tension
                // and shear resistances are registered below as design data.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "b"), nameof(BoltMainDataAUS.BoltBearingResistanceAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.BoltBearingResistance), fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), nameof(BoltMainDataAUS.UtilizationTens), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.UnityCheckTension), chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), nameof(BoltMainDataAUS.UtilizationShear), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.UnityCheckShearMax), chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), nameof(BoltMainDataAUS.UtilizationTensShearAUS), this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.InteractionTensionShear), chc));

                // Goes through RegBaseCol with the isDetailing value captured at construction,
                // placed between the interaction utilization and the status column.
                this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.IsDetailingStatusForReportOK), bYNc), this.isDetailing);
                this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.CheckStatus), csc));


                // Design

                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(BoltDesignDataAUS.BoltAssemblyName), scc));
                // These headers pass TableType.DesignData, unlike the main-table headers above,
                // which pass no table type. Their values are named by BoltDesignDataAUS members.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "tf"), nameof(BoltDesignDataAUS.BoltTensionResistanceAUS), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(BoltDesignDataAUS.BoltTensionResistance), fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "f"), nameof(BoltDesignDataAUS.BoltShearResistanceAUS), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(BoltDesignDataAUS.BoltShearResistance), fc));

            }

            // The same inherited manager is returned in every branch, after that branch's columns
            // were registered on it.
            return this.RepTabMan;

        }

    }

}
