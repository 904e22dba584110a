/*
 * Builds the column layout of the concrete block check table for the CHN report. The only method
 * registers each column on the report table manager inherited from TablesBase and hands that
 * manager back. Every column pairs a header with a ColValue keyed by a string and formatted by a
 * formatter from the base class. The first result in the list decides which bearing area column is
 * used.
 */
namespace PrideZa.Connections.Report.Tables.CHN
{
    using System.Collections.Generic;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using ConModeler.ConnectionPlugIn;

    /// <summary>
    /// The base ConcreteBlocksTables based on general template. Values are set according to the report settings which is class created by the GUI profile.
    /// </summary>
    internal class ConcreteBlockTablesCHN : TablesBase, ITableManagerProviderConcreteBlocks
    {
        /// <summary>
        /// Supplies the resource texts for every header except the plain bearing area header.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Used only for the Al_CHN header when the first concrete pad is not reinforced.
        /// </summary>
        private readonly IExplanationsResourceProvider explanationsResourceProvider;

        public ConcreteBlockTablesCHN(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo,
            IConnectionChecksResourceProvider connectionChecksResourceProvider, IExplanationsResourceProvider explanationsResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.explanationsResourceProvider = explanationsResourceProvider;
        }

        /// <inheritdoc />>
        public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
        {
            // The list must hold at least one result, because the area branch below indexes
            // element zero.
            this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.scc));
            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.scc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "l"), "Nsd", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Nsd", this.fc));
            // Only the first result is checked, so the whole table uses one area column even if
            // pads differ. A reinforced first pad shows the net area AeffNet under the Aln_CHN
            // caption; otherwise Aeff is shown under Al_CHN.
            if (concreteBlockResults[0].ReinforcedConcretePad)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "ln"), "Aln_CHN", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("AeffNet", this.pllc));
            }
            else
            {
                // This header takes its text from the explanations provider rather than the
                // connection checks provider.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "l"), "Al_CHN", this.explanationsResourceProvider, TableType.MainTable), new ColValue("Aeff", this.pllc));
            }

            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "c"), "Fc_CHN", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CrtBearingStrength", this.fc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckStress", this.chc));
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.csc));

            return this.RepTabMan;
        }
    }
}
