/*
 * Defines the fixed column set of the preloaded bolt report table: item, grade, load case, design
 * forces, resistances, utilizations, a detailing flag and status. The constructor captures the
 * detailing setting once from the steel settings. GetPreloadedBolts then registers every column on
 * the inherited RepTabMan in call order and returns it.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.EN;

internal class PreloadedBoltTablesEN : TablesBase, ITableManagerProviderPreloadedBolts
{
	private IConnectionChecksResourceProvider connectionChecksResourceProvider;

	/// <summary>
	/// Read once at construction, so later changes to the settings object do not affect tables
	/// built by this instance.
	/// </summary>
	private readonly bool isDetailing;

	public PreloadedBoltTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelEN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(analysisType, cultureInfo)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		// Walks the settings chain without null checks. A null steelSettings, or a null link along
		// the way, throws NullReferenceException here rather than during table building.
		isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
	}

	/// <summary>
	/// Unlike the plate and weld builders, no column here depends on the analysis type or on result
	/// data, so the method takes no input.
	/// </summary>
	public ReportTableManager GetPreloadedBolts()
	{
		RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
		RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltAssemblyName", scc));
		RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Ed"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Ed"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "t,Rd"), "BoltTensionResistance", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionResistance", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("B", "p,Rd"), "BoltPunchingResistance", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltPunchingResistance", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "s,Rd"), "SlipResistance", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearResistance", fc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTension", chc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShear", chc));
		// Registered through RegBaseCol, which alone among these calls also receives the detailing
		// setting captured in the constructor.
		RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
		RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
		return RepTabMan;
	}
}
