/*
 * Builds the EN report table for base plate shear checks: loads, shear forces and resistances in
 * two directions, utilization and status. A bearing-resistance column is added only when shear is
 * transferred by a shear lug.
 */
using System.Globalization;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables.EN;

internal class BasePlateShearTablesEN : TablesBase, ITableManagerProviderBasePlatesShear
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
	private readonly IExplanationsResourceProvider explanationsResourceProvider;

	public BasePlateShearTablesEN(
		ConnectionHeaderData.AnalysisCheckType analysisType,
		CultureInfo cultureInfo,
		IConnectionChecksResourceProvider connectionChecksResourceProvider,
		IExplanationsResourceProvider explanationsResourceProvider)
		: base(analysisType, cultureInfo)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.explanationsResourceProvider = explanationsResourceProvider;
	}

	/// <summary>
	/// There is no fatigue branch and no indexed read here, so an empty list only leaves out the
	/// shear lug column.
	/// </summary>
	public ReportTableManager GetBasePlatesShear(
		System.Collections.Generic.IList<BasePlateShearCheckResData> basePlateShearResults)
	{
		// One result that uses a shear lug is enough to add the column for the whole table. Any
		// returns false on an empty list.
		bool isShearLugUsed = basePlateShearResults.Any(x => CalculatorUtil.IsShearForceTransferedByShearLug(x.ShearForceTransferMethod));

		RepTabMan.RegCol(new ColNameHead("Name", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
		RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
		// The report's y and z axes are filled from the data's Vx and Vy, and the resistances from
		// Vrdx and Vrdy. Both resistance headers share the BoltShearResistanceVr text and differ
		// only in their subscript.
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "y"), "BaseShearVy", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vx", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "z"), "BaseShearVz", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vy", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,y"), "BoltShearResistanceVr", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vrdx", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,z"), "BoltShearResistanceVr", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Vrdy", fc));
		
		if (isShearLugUsed)
		{
			// This header text comes from the explanations resources, whereas every other column
			// here uses the check resources.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "c,Rd"), "Vcrd", explanationsResourceProvider, TableType.MainTable), new ColValue("BearingResistance", fc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheck", chc));
		RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));

		return RepTabMan;
	}
}
