/*
 * Registers the report columns for concrete block check results under the SNIP rules in one fixed
 * layout that never branches on the analysis type. Each column pairs a resource provider header or
 * a HeaderSymbol with a ColValue naming a result property and an inherited format. All columns go
 * to the main table, and the method returns the inherited RepTabMan.
 */
using ConnectionCheck;
using ICheckConcreteBlockRes = ConModeler.ConnectionPlugIn.ConcreteBlockCheckResData;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.SNIP
{
    internal class ConcreteBlockTablesSNIP : TablesBase, ITableManagerProviderConcreteBlocks
    {
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public ConcreteBlockTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
        {
            RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckConcreteBlockRes.Name), sCaseCont));
            RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckConcreteBlockRes.LoadCase), sCaseCont));
            // The N header and its value both use the Nsd property name through nameof, formatted
            // as a force.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N"), nameof(ConcreteBlockCheckResData.Nsd), connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ConcreteBlockCheckResData.Nsd), force));
            // The header key comes from the Rbloc property name while the value reads FckExt.
            // FckExt is a string key that the compiler does not check against the result type.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "b,loc"), nameof(ConcreteBlockCheckResData.Rbloc), connectionChecksResourceProvider, TableType.MainTable), new ColValue("FckExt", stress));
            // The area value uses the area format.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "b,loc"), nameof(ConcreteBlockCheckResData.Abloc), connectionChecksResourceProvider, TableType.MainTable), new ColValue("Aeff", pllc));
            // The Ut header uses the Utilization property name, yet the value reads
            // UnityCheckStress with the unityChck format.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), nameof(ConcreteBlockCheckResData.Utilization), connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckConcreteBlockRes.UnityCheckStress), unityChck));
            RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckConcreteBlockRes.CheckStatus), chckStCont));

            return RepTabMan;
        }
    }
}
