/*
 * Builds the bolt check report table layout for the Canadian settings on the inherited RepTabMan.
 * GetBolts picks one of three layouts. The fire layout adds a temperature column and keeps the
 * resistances in the main table. The fatigue layout is delegated to the helper shared with
 * anchors. The default layout adds bearing, tear-out and detailing columns and moves T_r and V_r
 * to design data. The detailing flag is read from the steel settings once, at construction.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Tables.Common;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime;
using System.Security.AccessControl;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Tables.CAN
{
    /// <summary>
    /// Bolt table provider; the fire and fatigue flags and the value formatters come from
    /// TablesBase.
    /// </summary>
    internal class BoltTablesCAN : TablesBase, ITableManagerProviderBolts
    {
        /// <summary>
        /// Resolves the caption keys of all headers, and is also passed on to the fatigue helper.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Copied from the settings at construction and used only by the Detailing column in the
        /// default layout.
        /// </summary>
        private readonly bool isDetailing;
        /// <summary>
        /// steelSettings is read only for the detailing flag, so the whole settings chain must be
        /// non-null when the object is built.
        /// </summary>
        public BoltTablesCAN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCAN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        /// <summary>
        /// GetBolts takes no results, so the layout depends only on the analysis type and the
        /// detailing flag.
        /// </summary>
        public ReportTableManager GetBolts()
        {
            // Fire is tested before fatigue, so if both flags were set, the fire layout would be
            // used.
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(
                                            new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("Name", scc));
                RepTabMan.RegCol(
                                            new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltAssemblyName", scc));
                // The fire temperature θ uses the temp formatter and sits before Loads, directly
                // after the bolt grade.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("FireTemperature", temp));
                RepTabMan.RegCol(
                                            new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("LoadCase", scc));
                // Tension here is written T_f, not the N_f used in the anchor table, although both
                // use the same caption key.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("T", "f"), "CISC_BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltTensionForce", fc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("V", "f"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltShearForce", fc));
                // In fire analysis the tension, shear and bearing resistances are main-table
                // columns; the default layout lists T_r and V_r only under design data.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("T", "r"), "BoltTensionResistanceTr", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltTensionResistance", fc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("V", "r"), "BoltShearResistanceVr", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltShearResistance", fc)); 
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("B", "r"), "BoltBearingResistanceBr", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltBearingResistance", fc));
                // Tension utilization uses UnityCheckTension, while shear uses the maximum value,
                // UnityCheckShearMax.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("UnityCheckTension", chc));
                RepTabMan.RegCol(
                                           new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                                           new ColValue("UnityCheckShearMax", chc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "ts"), "UtilizationTensShearUTTS", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("InteractionTensionShear", chc));

                // The fire layout ends with Status and has neither a Detailing column nor a design
                // data section.
                RepTabMan.RegCol(
                                            new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("CheckStatus", csc));
            }
            else if (this.IsAnalysisTypeFAT)
            {
                // The same helper as the anchor table, so fatigue bolt and anchor tables share one
                // column layout.
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
            }
            else
            {
                // The default branch covers every analysis type other than fire and fatigue.
                RepTabMan.RegCol(
                                            new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("Name", this.scc));
                RepTabMan.RegCol(
                                            new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltAssemblyName", this.scc));
                RepTabMan.RegCol(
                                                new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                                                new ColValue("LoadCase", this.scc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("T", "f"), "CISC_BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltTensionForce", this.fc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("V", "f"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("BoltShearForce", this.fc));
                // Bearing resistance stays in the main table here, because it has no entry under
                // design data.
                RepTabMan.RegCol(
                                                            new ColValHead(new HeaderSymbol("B", "r"), "BoltBearingResistanceBr", connectionChecksResourceProvider, TableType.MainTable),
                                                            new ColValue("BoltBearingResistance", this.fc));
                // Tear-out resistance is shown only in this layout, with symbol T_r,bs.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("T", "r,bs"), "CISC_TearOutResistance", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("TearOutResistance", this.fc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("UnityCheckTension", chc));
                RepTabMan.RegCol(
                                           new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                                           new ColValue("UnityCheckShearMax", chc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "ts"), "UtilizationTensShearUTTS", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("InteractionTensionShear", chc));

                // The Detailing column goes through RegBaseCol with the flag captured at
                // construction, shown with the yes/no formatter bYNc.
                RepTabMan.RegBaseCol(
                                 new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable),
                                 new ColValue("IsDetailingStatusForReportOK", this.bYNc), this.isDetailing);

                // Status ends the main table; the design data columns follow.
                RepTabMan.RegCol(
                                            new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                                            new ColValue("CheckStatus", this.csc));

                // Design data

                RepTabMan.RegCol(
                                            new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
                                            new ColValue("BoltAssemblyName", this.scc));
                // T_r and V_r appear under DesignData next to the bolt grade caption and use the
                // same caption keys as in the fire layout.
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("T", "r"), "BoltTensionResistanceTr", connectionChecksResourceProvider, TableType.DesignData),
                                            new ColValue("BoltTensionResistance", this.fc));
                RepTabMan.RegCol(
                                            new ColValHead(new HeaderSymbol("V", "r"), "BoltShearResistanceVr", connectionChecksResourceProvider, TableType.DesignData),
                                            new ColValue("BoltShearResistance", this.fc));

            }

            // The one manager instance is returned after whichever branch ran.
            return RepTabMan;
        }
    }
}
