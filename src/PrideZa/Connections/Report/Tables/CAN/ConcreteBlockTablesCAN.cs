/*
 * Builds the column layout for the Canadian concrete block check report. It registers a fixed
 * sequence of eight header and value pairs on the table manager inherited from TablesBase, then
 * returns that manager. Every header is built with the resource provider stored at construction,
 * so the provider has to be supplied before GetConcreteBlocks runs.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Checks;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;

using TableType = PrideZa.Connections.Report.Helpers.TableType;

namespace PrideZa.Connections.Report.Tables.CAN
{
	internal class ConcreteBlockTablesCAN : TablesBase, ITableManagerProviderConcreteBlocks
	{

		#region private

		/// <summary>
		/// Resource provider handed to every header below; it is assigned once in the constructor
		/// and never replaced.
		/// </summary>
		private IConnectionChecksResourceProvider csResourceProvider;
		#endregion
		public ConcreteBlockTablesCAN(
						ConnectionHeaderData.AnalysisCheckType analysisType,
						CultureInfo cultureInfo,
						IConnectionChecksResourceProvider connectionChecksResourceProvider
						) : base(analysisType, cultureInfo)
		{
			csResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// No branch depends on the analysis type, so every call registers the same eight columns,
		/// all in the main table: Item, Loads, A1, A2, σ, F_p, Ut and Status.
		/// </summary>
		public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
		{
			RepTabMan.RegCol(new ColNameHead("Item", csResourceProvider, TableType.MainTable),
										new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", csResourceProvider, TableType.MainTable),
							new ColValue("LoadCase", scc));
			// Area
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "1"), "CISC_A1", csResourceProvider, TableType.MainTable),
							new ColValue("Aeff", pllc));
            // The second area reads the Aeff2 value and is formatted by the same pllc object as
            // A1, so both area columns are formatted alike.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("A", "2"), "CISC_A2", csResourceProvider, TableType.MainTable),
                            new ColValue("Aeff2", pllc));
            // Stress
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "CISC_sigma", csResourceProvider, TableType.MainTable),
							new ColValue("AverageStress", sc));
			// Fck
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "p"), "CISC_fpmax", csResourceProvider, TableType.MainTable),
							new ColValue("Fck", sc));
			// Unity check stress
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", csResourceProvider, TableType.MainTable),
							new ColValue("UnityCheckStress", chc));
			// Check Status
			RepTabMan.RegCol(new ColNameHead("Status", csResourceProvider, TableType.MainTable),
							new ColValue("CheckStatus", csc));

			return RepTabMan;
		}
	}
}
