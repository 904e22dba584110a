/*
 * Registers the fixed column layout of the base plate shear report table on the inherited
 * RepTabMan. The layout is Item and Loads, shear force V, shear resistance V_r, friction
 * coefficient μ, utilization and status, and it does not change with the analysis type or the
 * results passed in.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.OpenModel.Connection;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.SteelCommon.Translations;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.CAN
{
    /// <summary>
    /// Base plate shear table provider; formatters and RepTabMan come from TablesBase.
    /// </summary>
    internal class BasePlateShearTablesCAN : TablesBase, ITableManagerProviderBasePlatesShear
    {
        /// <summary>
        /// Resolves the caption key of each header in the table.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public BasePlateShearTablesCAN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider )
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <summary>
        /// base plate shear
        /// </summary>
        public ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults)
        {
            // Every column is a main-table column, so this table has no design data section.
            RepTabMan.RegCol(
                new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("Name", this.scc));

            RepTabMan.RegCol(
                new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("LoadCase", this.scc));
            // A HeaderSymbol with a single argument gives a symbol without a subscript, as for μ
            // and Ut below.
            RepTabMan.RegCol(
                new ColValHead(new HeaderSymbol("V"), "ShearForce", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("V", this.fc));
            // The value key "Pbr" differs from the V_r symbol shown in the header; the key is what
            // reads the value.
            RepTabMan.RegCol(
                new ColValHead(new HeaderSymbol("V", "r"), "ShearResist", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("Pbr", this.fc));
            // The friction coefficient uses the cc formatter rather than the force formatter fc.
            RepTabMan.RegCol(
                new ColValHead(new HeaderSymbol("μ"), "FrictionCoeffTT", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("FrictionCoefficient", this.cc));
            // The utilization uses the check formatter chc, which the status column follows.
            RepTabMan.RegCol(
                new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("UnityCheck", this.chc));

            RepTabMan.RegCol(
                new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("CheckStatus", this.csc));

            // The manager that received the columns is returned to the caller.
            return this.RepTabMan;
        }
    }
}
