/*
 * Builds the column layout of the IS bolt check report table by registering header and value
 * column pairs on the report table manager inherited from TablesBase, then returning that manager.
 * The constructor stores the resource provider and a resource manager for code reference links,
 * and it reads the detailing flag from the steel settings. GetBolts then picks one of three
 * layouts from the analysis type held in the base class. Fire analysis puts every column in the
 * main table. Fatigue hands registration to FatigueTablesHelper. Every other type moves bolt grade
 * and the tension and shear resistances into the design data table.
 */
namespace PrideZa.Connections.Report.Tables.IS
{
    using System;
    using System.Globalization;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.Connections.Report.Tables.Common;
    using PrideZa.ConnectionBasicTypes.Data;
    using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

    /// <summary>
    /// delegate for <see cref="ITableManagerProviderBolts.GetBolts"/>
    /// </summary>
    internal class BoltTablesIS : TablesBase, ITableManagerProviderBolts
    {
        /// <summary>
        /// Source of the localized header text; it is handed to each header object rather than used
        /// directly here.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Used only by the resistance and interaction headers, which pass it with a code reference
        /// key (BoltTension, BoltShear, BoltBear, BoltInterTensShear) and an empty argument array;
        /// it is checked for null when GetBolts runs, not in the constructor.
        /// </summary>
        private System.Resources.ResourceManager codeReferenceManager;
        /// <summary>
        /// Detailing switch captured once at construction; as a copied bool, later changes to the
        /// settings object do not reach this instance.
        /// </summary>
        private readonly bool isDetailing;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltTablesIS"/> class.
        /// </summary>
        /// <param name="analysisType">Instance of the <see cref="ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType"/></param>
        /// <param name="cultureInfo">Culture informations</param>
        /// <param name="steelSettings">Steel settings</param>
        /// <param name="connectionChecksResourceProvider">IConnectionChecksResourceProvider object</param>
        /// <param name="codeReferenceManager">ResourceManager object</param>
        public BoltTablesIS(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelIND steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, System.Resources.ResourceManager codeReferenceManager)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceManager = codeReferenceManager;
            // Reads through a chain of settings objects, so a null steelSettings makes
            // construction fail here.
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        /// <summary>
        /// Get <see cref="ReportTableManager"/> of bolts.
        /// </summary>
        /// <returns>ReportTableManager object</returns>
        public ReportTableManager GetBolts()
        {
            // Fails before any column is registered, so the manager is left untouched when the
            // resource manager is missing.
            if (this.codeReferenceManager == null) throw new ArgumentNullException(nameof(this.codeReferenceManager));

            // The branches are tested in this order, so if both the fire and fatigue flags were
            // true, only the fire layout would be built.
            if (this.IsAnalysisTypeFIR)
            {
                // Fire layout starts with the identity columns: item, bolt grade and fire
                // temperature θ, which uses the temperature format, all in the main table.
                this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.StringColFormat));
                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", this.StringColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("FireTemperature", this.TempColFormat));

                // Load case, then the factored forces Tb and Vsb, then the three design
                // resistances, whose headers also carry code reference keys.
                this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.StringColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "b"), "FactTensForceIS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "sb"), "FactShearForceIS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "db"), "BoltTensionResistanceIS", this.codeReferenceManager, "BoltTension", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionResistance", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "dsb"), "BoltShearResistanceIS", this.codeReferenceManager, "BoltShear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearResistance", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "dpb"), "BoltBearingResistanceIS", this.codeReferenceManager, "BoltBear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", this.ForceColFormat));
                // Utilizations for tension, maximum shear and the tension-shear interaction; only
                // the interaction header has a code reference key.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", this.CheckColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", this.CheckColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", this.codeReferenceManager, "BoltInterTensShear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", this.CheckColFormat));

                // Status closes the fire layout; unlike the default layout, no detailing column is
                // registered.
                this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.StatusColFormat));
            }
            else if (this.IsAnalysisTypeFAT)
            {
                // The helper receives only the manager and the resource provider, so the detailing
                // flag and codeReferenceManager have no effect on fatigue columns.
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(this.RepTabMan, this.connectionChecksResourceProvider);
            }
            else
            {
                // Default layout: grade, temperature, tension resistance and shear resistance are
                // left out of the main table.
                this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.StringColFormat));

                this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.StringColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "b"), "FactTensForceIS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "sb"), "FactShearForceIS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", this.ForceColFormat));
                // Bearing resistance Vdpb stays in the main table, while Tdb and Vdsb are
                // registered under design data below.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "dpb"), "BoltBearingResistanceIS", this.codeReferenceManager, "BoltBear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltBearingResistance", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", this.CheckColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", this.CheckColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", this.codeReferenceManager, "BoltInterTensShear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", this.CheckColFormat));

                // Goes through RegBaseCol, with the detailing flag from the constructor as its
                // third argument; every other column here uses RegCol without such a flag.
                this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", this.BoolColFormatYesNo), this.isDetailing);
                this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.StatusColFormat));

                // Design data table: grade, Tdb and Vdsb, with the same headers and value names as
                // the fire layout but TableType.DesignData.
                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", this.StringColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "db"), "BoltTensionResistanceIS", this.codeReferenceManager, "BoltTension", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "dsb"), "BoltShearResistanceIS", this.codeReferenceManager, "BoltShear", Array.Empty<string>(), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistance", this.ForceColFormat));
            }

            // Returns the base class's manager, which now holds the columns registered above.
            return this.RepTabMan;
        }
    }
}
