/*
 * Builds the column layout of the EN bolt check report table for the analysis type held by the
 * base class, registering each column on the inherited RepTabMan and returning that same instance.
 * Each column pairs a header, whose caption key is resolved through the injected check-resource
 * provider, with a value bound by name to a property of the bolt result data. The constructor
 * reads the detailing flag from the EN steel settings once, and GetBolts passes it along with the
 * Detailing column.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.EN
{
    internal class BoltTablesEN : TablesBase, ITableManagerProviderBolts
    {        
        private readonly IConnectionChecksResourceProvider connectionChecksProvider;
        /// <summary>
        /// Copied from the settings at construction, so a settings change made after this object
        /// exists does not reach the table.
        /// </summary>
        private readonly bool isDetailing;

        public BoltTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelEN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.connectionChecksProvider = connectionChecksResourceProvider;
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        /// <summary>
        /// The branches are exclusive and checked in order: fire first, then fatigue, and every
        /// other analysis type falls through to the last branch.
        /// </summary>
        public ReportTableManager GetBolts()
        {
            if (IsAnalysisTypeFIR)
            {
                // In the fire branch all resistances stay in the main table next to the forces,
                // and a temperature column is added after the grade.
                this.RepTabMan.RegCol(new ColNameHead("Item", connectionChecksProvider), new ColValue("Name", scc));
                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksProvider), new ColValue("BoltAssemblyName", scc));
                // The symbol gets an explicit empty subscript, whereas the pin table passes θ with
                // no subscript argument at all.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ", ""), "FireTemperature", connectionChecksProvider), new ColValue("FireTemperature", temp));
                this.RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksProvider), new ColValue("LoadCase", scc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Ed"), "BoltTensionForce", connectionChecksProvider), new ColValue("BoltTensionForce", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Ed"), "BoltShearForce", connectionChecksProvider), new ColValue("BoltShearForce", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Rd"), "BoltTensionResistance", connectionChecksProvider), new ColValue("BoltTensionResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("B", "p,Rd"), "BoltPunchingResistance", connectionChecksProvider), new ColValue("BoltPunchingResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Rd"), "BoltShearResistance", connectionChecksProvider), new ColValue("BoltShearResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "b,Rd"), "BoltBearingResistance", connectionChecksProvider), new ColValue("BoltBearingResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksProvider), new ColValue("UnityCheckTension", chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksProvider), new ColValue("UnityCheckShearMax", chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShear", connectionChecksProvider), new ColValue("InteractionTensionShear", chc));
                // Unlike the RegCol calls, RegBaseCol also receives the detailing flag read in the
                // constructor, so this column is tied to that setting.
                this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
                this.RepTabMan.RegCol(new ColNameHead("Status", connectionChecksProvider), new ColValue("CheckStatus", csc));
            }
            else if (IsAnalysisTypeFAT)
            {
                // Fatigue registers none of the columns below; the shared fatigue helper fills
                // RepTabMan with its own bolt-or-anchor layout.
                Common.FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksProvider);
            }
            else
            {
                // In this branch the main table keeps the forces, the bearing resistance and the
                // utilizations, while the tension, punching and shear resistances are registered
                // further down under TableType.DesignData.
                this.RepTabMan.RegCol(new ColNameHead("Item", connectionChecksProvider), new ColValue("Name", scc));
                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksProvider), new ColValue("BoltAssemblyName", scc));
                this.RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksProvider), new ColValue("LoadCase", scc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Ed"), "BoltTensionForce", connectionChecksProvider), new ColValue("BoltTensionForce", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Ed"), "BoltShearForce", connectionChecksProvider), new ColValue("BoltShearForce", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "b,Rd"), "BoltBearingResistance", connectionChecksProvider), new ColValue("BoltBearingResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksProvider), new ColValue("UnityCheckTension", chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksProvider), new ColValue("UnityCheckShearMax", chc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShear", connectionChecksProvider), new ColValue("InteractionTensionShear", chc));
                this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
                this.RepTabMan.RegCol(new ColNameHead("Status", connectionChecksProvider), new ColValue("CheckStatus", csc));
                // Grade is registered a second time for the DesignData table, so rows there also
                // show the bolt assembly next to the resistances.
                this.RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Rd"), "BoltTensionResistance", connectionChecksProvider, TableType.DesignData), new ColValue("BoltTensionResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("B", "p,Rd"), "BoltPunchingResistance", connectionChecksProvider, TableType.DesignData), new ColValue("BoltPunchingResistance", fc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Rd"), "BoltShearResistance", connectionChecksProvider, TableType.DesignData), new ColValue("BoltShearResistance", fc));
            }

            // The same manager instance is returned in every branch, holding only the columns of
            // the branch that ran.
            return RepTabMan;
        }

    }
}
