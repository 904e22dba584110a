/*
 * Builds the report column layout for bolts in one of three forms selected by analysis type: fire,
 * fatigue and a default layout. The fatigue form is delegated to FatigueTablesHelper, and all
 * three are registered on the manager inherited from TablesBase, which is then returned. The
 * detailing flag is read from the injected steel settings before branching; in the fire and
 * default layouts it controls whether the detailing column is shown. The fire layout puts every
 * column, resistances included, in the main table and adds a temperature column. The default
 * layout keeps only bearing resistance in the main table and moves grade, tension and shear
 * resistance into the design-data table.
 */
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.CheckResults;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.CHN
{
    internal class BoltTablesCHN : TablesBase, ITableManagerProviderBolts
    {
        /// <summary>
        /// Read only for the detailing switch; the whole CalculationCommon.Analysis.AnalysisGeneral
        /// chain must be non-null, or GetBolts throws a NullReferenceException before any branch
        /// runs.
        /// </summary>
        private readonly SteelCHN steelSettings;
        /// <summary>
        /// Supplies the localized captions for the headers, and is passed on to the fatigue helper
        /// as well.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public BoltTablesCHN(AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCHN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.steelSettings = steelSettings;
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        public ReportTableManager GetBolts()
        {
            // Read on every path, including fatigue where the value is unused, so the settings
            // chain must be complete even for fatigue reports.
            bool showDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;

            // Fire is tested before fatigue, so if both flags were true the fire layout would be
            // registered and the fatigue helper would not run.
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(
                    col: new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("Name", scc)
                    );
                // In the fire layout the grade sits in the main table right after the item name,
                // not in the design data as in the default layout.
                RepTabMan.RegCol(
                    col: new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltAssemblyName", scc)
                    );
                // Only the fire layout has a temperature column; its header symbol has no
                // subscript.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("FireTemperature", temp)
                    );
                RepTabMan.RegCol(
                    col: new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("LoadCase", scc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltTensionForce", fc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "V"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltShearForce", fc)
                    );
                // Tension, shear and bearing resistances all stay in the main table here, so the
                // fire layout registers no DesignData columns at all.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "t", "b"), "BoltTensionResistanceCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltTensionResistance", fc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "V", "b"), "BoltShearResistanceCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltShearResistance", fc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "c", "b"), "BoltBearingResistanceCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltBearingResistance", fc)
                    );

                // Tension utilization reads UnityCheckTension, while shear reads
                // UnityCheckShearMax; the default layout uses the same pair of properties.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("UnityCheckTension", chc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("UnityCheckShearMax", chc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("InteractionTensionShear", chc)
                    );

                // Registered through RegBaseCol with a show argument so the settings flag can
                // switch the column; with Detailing false the call still happens, only show is
                // false.
                RepTabMan.RegBaseCol(
                    col: new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("IsDetailingStatusForReportOK", bYNc),
                    show: showDetailing
                    );

                // Status is the last fire-layout column.
                RepTabMan.RegCol(
                    col: new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("CheckStatus", csc)
                    );
            }
            else if (IsAnalysisTypeFAT)
            {
                // Fatigue columns come entirely from the helper shared with the anchor tables; no
                // visibility or detailing setting is applied on this path.
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
            }
            else
            {
                // The default layout has the same item, load, force and utilization columns as
                // fire, but leaves grade and temperature out of the main table.
                RepTabMan.RegCol(
                    col: new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("Name", scc)
                    );
                RepTabMan.RegCol(
                    col: new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("LoadCase", scc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "t"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltTensionForce", fc)
                    );
                // Subscripts use lowercase v here, where the fire layout uses uppercase V for the
                // same shear force and shear resistance.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "v"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltShearForce", fc)
                    );
                // Bearing resistance is the only resistance kept in the default main table;
                // tension and shear resistance are registered below under DesignData.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "c", "b"), "BoltBearingResistanceCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltBearingResistance", fc)
                    );

                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("UnityCheckTension", chc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("UnityCheckShearMax", chc)
                    );
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearCHN", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("InteractionTensionShear", chc)
                    );

                // Same detailing switch as in the fire layout, placed just before Status, so both
                // layouts end their main table with detailing followed by status.
                RepTabMan.RegBaseCol(
                    col: new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("IsDetailingStatusForReportOK", bYNc),
                    show: showDetailing
                    );

                RepTabMan.RegCol(
                    col: new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("CheckStatus", csc)
                    );

                // The design-data section of the default layout holds the grade, then the tension
                // and shear resistances.
                RepTabMan.RegCol(
                    col: new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("BoltAssemblyName", scc)
                    );

                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "t", "b"), "BoltTensionResistanceCHN", connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("BoltTensionResistance", fc));

                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("N", "v", "b"), "BoltShearResistanceCHN", connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("BoltShearResistance", fc)
                    );
            }

            // Every path returns the same base-class manager instance, so calling GetBolts again
            // on one object repeats the registrations against it.
            return RepTabMan;
        }
    }
}
