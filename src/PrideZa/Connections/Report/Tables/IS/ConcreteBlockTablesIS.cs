/*
 * Registers the columns of the IS concrete block check table on the inherited report table manager
 * and returns it. The layout branches on the compression check method read from the first result
 * in the list, and that choice applies to every row. The Eurocode method reports the offset c, the
 * compression force and the effective area Aeff. Any other method reports the force and the area
 * A2. Identity columns come before the branch, and stress, strength, utilization and status follow
 * it.
 */
namespace PrideZa.Connections.Report.Tables.IS
{
    using System.Collections.Generic;
    using System.Globalization;
    using ConModeler.ConnectionPlugIn;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.ConnectionBasicTypes;
    using PrideZa.ConnectionBasicTypes.Data;

    /// <summary>
    /// delegate for <see cref="ITableManagerProviderConcreteBlocks.GetConcreteBlocks"/>
    /// </summary>
    internal class ConcreteBlockTablesIS : TablesBase, ITableManagerProviderConcreteBlocks
    {
        /// <summary>
        /// Source of the localized header text for every column header.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConcreteBlockTablesIS"/> class.
        /// </summary>
        /// <param name="analysisType">Instance of the ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType</param>
        /// <param name="cultureInfo">Culture information's</param>
        /// <param name="connectionChecksResourceProvider">IConnectionChecksResourceProvider object</param>
        public ConcreteBlockTablesIS(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <summary>
        /// Get <see cref="ReportTableManager"/> of concrete blocs.
        /// </summary>
        /// <param name="concreteBlockResults"> ConcreteBlockCheckResData list.</param>
        /// <returns>ReportTableManager object</returns>
        public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
        {
            // Item, concrete grade and load case lead the table whatever the check method is.
            this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.StringColFormat));
            this.RepTabMan.RegCol(new ColNameHead("Concrete", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcreteGrade", this.StringColFormat));
            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.StringColFormat));

            // Only the first result decides the layout. The list must be non-null and non-empty,
            // because indexing an empty list throws. Its first element must also implement
            // IConcreteBlockFormulasContext, or the cast throws InvalidCastException.
            if (((IConcreteBlockFormulasContext)concreteBlockResults[0]).CrtCompCheckIS == CrtCompCheckIS.Eurocode)
            {
                // Aeff
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("c"), "OffsetC_IS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("EffAreaOffset", this.PosColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c"), "CompForce", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Nsd", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "eff"), "Aeff_IS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Aeff", this.AreaLengthColFormat));
            }
            else
            {
                // Non-Eurocode method: there is no offset column, and the area column reads Aeff2
                // under the same Aeff_IS header text but with the symbol A2.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c"), "CompForce", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Nsd", this.ForceColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "2"), "Aeff_IS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Aeff2", this.AreaLengthColFormat));
            }

            // Average stress σc and bearing strength ω both use the stress format; a single stress
            // utilization and the status follow them.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c"), "SigmaC_IS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("AverageStress", this.StressColFormat));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ω"), "CrtBearResW_IS", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CrtBearingStrength", this.StressColFormat));

            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckStress", this.CheckColFormat));
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.StatusColFormat));

            return this.RepTabMan;
        }
    }
}
