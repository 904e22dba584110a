/*
 * Registers the AUS concrete block report columns on the manager inherited from TablesBase and
 * returns that manager. Each header text comes through the resource provider stored at
 * construction. GetConcreteBlocks produces one main-table layout of eight columns, with no branch
 * on analysis type and no design-data section.
 */
using System.Collections.Generic;

using ConModeler.ConnectionPlugIn;

using PrideZa.Connections.Report.Helpers;

using PrideZa.Connections.Report.Providers;



namespace PrideZa.Connections.Report.Tables.AUS
{

    /// <summary>

    /// Provides tables related to concrete blocks for AUS.

    /// </summary>

    internal class ConcreteBlockTablesAUS : TablesBase, ITableManagerProviderConcreteBlocks

    {

        /// <summary>

        /// Resource provider for connection checks.

        /// </summary>

        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;



        /// <summary>

        /// Initializes a new instance of the <see cref="ConcreteBlockTablesAUS"/> class.

        /// </summary>

        /// <param name="analysisType">Analysis type.</param>

        /// <param name="cultureInfo">Culture information.</param>

        /// <param name="connectionChecksResourceProvider">Resource provider for connection checks.</param>

        public ConcreteBlockTablesAUS(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)

            : base(analysisType, cultureInfo)

        {

            // Stored without a null check and passed to all eight headers in GetConcreteBlocks.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;

        }



        /// <summary>

        /// Gets concrete blocks.

        /// </summary>

        /// <param name="concreteBlockResults">Collection of concrete block check results.</param>

        /// <returns>The report table manager for concrete blocks.</returns>

        public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)

        {

            // Main

            this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.Name), scc));
            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.LoadCase), scc));
            // Header keys and bound values are separate nameof targets. The A1 header is keyed by
            // Area1 but shows Aeff, and the A2 header is keyed by Area2 but shows Aeff2. Because
            // nameof yields only the member name, each side must be renamed on its own.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "1"), nameof(ConcreteBlockDataAUS.Area1), this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.Aeff), pllc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "2"), nameof(ConcreteBlockDataAUS.Area2), this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.Aeff2), pllc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03C3"), nameof(ConcreteBlockDataAUS.MaxElementStress), this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.AverageStress), sc));
            // The bearing strength column shows CrtBearingStrength under a header keyed by
            // CrtFbAUS.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;f", "b"), nameof(ConcreteBlockDataAUS.CrtFbAUS), this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.CrtBearingStrength), sc));
            // As with the other columns, the header key (Utilization) differs from the bound
            // member (UnityCheckStress). This header takes a symbol with no subscript.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), nameof(ConcreteBlockDataAUS.Utilization), this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.UnityCheckStress), chc));
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider), new ColValue(nameof(ConcreteBlockDataAUS.CheckStatus), csc));

            // Returns the inherited manager the eight columns were just registered on.
            return this.RepTabMan;

        }

    }

}
