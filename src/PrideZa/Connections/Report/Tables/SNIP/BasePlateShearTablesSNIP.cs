/*
 * Defines the report table layout for base plate shear. It registers columns on the inherited
 * table manager, pairing each resource-backed header with a result property name and a formatting
 * converter, then returns that manager. The columns cover the shear force, friction coefficient,
 * compressive force, friction resistance, utilization and check status.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using System.Globalization;
using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Tables.SNIP
{
	internal class BasePlateShearTablesSNIP : TablesBase, ITableManagerProviderBasePlatesShear
	{
		/// <summary>
		/// Supplies the header captions for every registered column.
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		public BasePlateShearTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
			: base(analysisType, cultureInfo)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		/// <summary>
		/// The result list is not read here; only the column layout is registered, and the rows are
		/// bound by property name.
		/// </summary>
		public ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults)
		{
			RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V"), "BasePlateVAUS", connectionChecksResourceProvider, TableType.MainTable), new ColValue("V", fc));
			// This header and the next are created without a TableType argument, so which table
			// they land in depends on the constructor's default.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FrictionFactor", connectionChecksResourceProvider), new ColValue("FrictionCoefficient", cc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c"), "BasePlateNcAUS", connectionChecksResourceProvider), new ColValue("Nsd", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "f"), "BasePlateVrAUS", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vr", fc));
			// Utilization is formatted by the check value converter, the same one used for unity
			// checks in other tables.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheck", chc));
			RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
			return RepTabMan;
		}
	}
}
