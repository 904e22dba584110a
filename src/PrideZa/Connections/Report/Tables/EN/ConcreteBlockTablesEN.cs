/*
 * Registers a fixed set of columns for the EN concrete block check table on the inherited
 * RepTabMan and returns it; unlike the bolt and pin tables, no column depends on the analysis type
 * or on settings.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.EN
{
    internal class ConcreteBlockTablesEN : TablesBase, ITableManagerProviderConcreteBlocks
    {
        private readonly IConnectionChecksResourceProvider connectionChecksProvider;

        public ConcreteBlockTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.connectionChecksProvider = connectionChecksResourceProvider;
        }

        /// <summary>
        /// Value keys come from nameof on ConcreteBlockCheckResData, so renaming a property there
        /// breaks the build here instead of leaving a column bound to a missing name.
        /// </summary>
        public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
        {
            RepTabMan.RegCol(new ColNameHead("Item", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.Name), scc));
            RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.LoadCase), scc));
            // HeaderSymbol takes a base symbol and an optional subscript; c and σ are passed
            // without one, A gets eff.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("c"), "BearingWidth", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.AddBearingWidth), plc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "eff"), "Aeff", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.Aeff), pllc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxElementStress", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.AverageStress), sc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("k", "j"), "ConcentrationFactor", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.Kj), cc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "jd"), "ConcreteResistance", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.Fjd), sc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.UnityCheckStress), chc));
            // Status comes right after Utilization, the same order as in the bolt and pin tables.
            RepTabMan.RegCol(new ColNameHead("Status", connectionChecksProvider), new ColValue(nameof(ConcreteBlockCheckResData.CheckStatus), csc));

            return RepTabMan;
        }
    }
}
