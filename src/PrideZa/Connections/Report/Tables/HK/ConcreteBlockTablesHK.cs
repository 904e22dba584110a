/*
 * Defines the column layout of the concrete block check report table. GetConcreteBlocks registers
 * ten header and value pairs on the RepTabMan inherited from TablesBase, in one fixed sequence
 * that does not vary with the analysis type, and returns that manager.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using System.Globalization;
using PrideZa.Diagnostics;
using PrideZa.Connections.Report.Tables.IS;
using PrideZa.Connections.Report.Tables.RS;

namespace PrideZa.Connections.Report.Tables.HK
{
	internal class ConcreteBlockTablesHK : TablesBase, ITableManagerProviderConcreteBlocks
	{
		PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider _connectionChecksResourceProvider;

		public ConcreteBlockTablesHK(AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
		{
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// There is no branching, so every call registers the same ten columns. The header keys for
		/// the offset, effective area, stress and bearing-strength columns carry the _IS suffix;
		/// the other header keys do not.
		/// </summary>
		public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
		{
			RepTabMan.RegCol(new ColNameHead("Item", _connectionChecksResourceProvider), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Concrete", _connectionChecksResourceProvider), new ColValue("ConcreteGrade", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", _connectionChecksResourceProvider), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("c"), "OffsetC_IS", _connectionChecksResourceProvider), new ColValue("EffAreaOffset", plc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c"), "CompForce", _connectionChecksResourceProvider), new ColValue("Nsd", fc));
			// The A_eff column reads the value named Aeff2.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "eff"), "Aeff_IS", _connectionChecksResourceProvider), new ColValue("Aeff2", pllc));
			// σ shows the value AverageStress and ω the value CrtBearingStrength. The Ut column
			// below reports UnityCheckStress.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "SigmaC_IS", _connectionChecksResourceProvider), new ColValue("AverageStress", sc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ω"), "CrtBearResW_IS", _connectionChecksResourceProvider), new ColValue("CrtBearingStrength", sc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", _connectionChecksResourceProvider), new ColValue("UnityCheckStress", chc));
			RepTabMan.RegCol(new ColNameHead("Status", _connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			return RepTabMan;
		}
	}
}
