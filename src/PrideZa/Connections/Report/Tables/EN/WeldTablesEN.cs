/*
 * Lays out the weld check report table for the active analysis type, registering header and value
 * column pairs on the inherited RepTabMan and returning it. Fatigue analysis hands the whole
 * layout to FatigueTablesHelper and returns early, while every other type gets the stress columns
 * built here. The constructor reads the detailing flag and the weld size indication method from
 * the settings once. GetWelds uses them, together with the design-data count, to pick optional
 * columns. In fire analysis the resistances move into the main table and no design-data group is
 * registered.
 */
using ConModeler.ConnectionPlugIn;
using CI.ApplicationSettings.PreDesign;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.EN;

internal class WeldTablesEN : TablesBase, ITableManagerProviderWelds
{
	private IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly bool isDetailing;

	/// <summary>
	/// Decides whether a leg-size column follows the throat thickness. It is captured at
	/// construction, like isDetailing.
	/// </summary>
	private readonly WeldSizeType weldSizeType;

	public WeldTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelEN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(analysisType, cultureInfo)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		// The settings are cast to Steel to reach the design branch, while the detailing flag
		// above is read through the SteelEN members directly.
		weldSizeType = ((Steel)steelSettings).Design.General.General.WeldSizeIndicationMethod;
	}

	public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
	{
		// Fatigue returns before designDataResults is read, so in that case the list may even be
		// null. Outside fatigue, a null list throws NullReferenceException on Count.
		if (IsAnalysisTypeFAT)
		{
			FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, connectionChecksResourceProvider);
			return RepTabMan;
		}
		bool checkMultiple = designDataResults.Count > 1;
		RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
		RepTabMan.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider, TableType.MainTable), new ColValue("JoinedItemName", scc));
		// Fire analysis always shows material in the main table because no design-data group is
		// built for it. Otherwise only more than one design-data entry adds it: a Count of 2 adds
		// the column, a Count of 1 does not.
		if (IsAnalysisTypeFIR || checkMultiple)
		{
			RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialName", scc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "w"), "ThroatThECEN", connectionChecksResourceProvider, TableType.MainTable), new ColValue("DesignedThicknessStr", scc));
		// Added only when the settings indicate leg size, whereas the throat column above is
		// registered in every non-fatigue case.
		if (weldSizeType.IsLegSize())
		{
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("W", ""), "LegSizeCaptionTT", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LegSizeStr", scc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "Length", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Length", plc));
		if (IsAnalysisTypeFIR)
		{
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider, TableType.MainTable), new ColValue("FireTemperature", temp));
		}
		RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "w,Ed"), "MaxEquivalentStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxEquivalentStress", sc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrain", connectionChecksResourceProvider, TableType.MainTable), new ColValue("PlasticStrain", chc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "⏊"), "SigmaPerpendicular", connectionChecksResourceProvider, TableType.MainTable), new ColValue("SigmaPerpendicular", sc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ", "⏊"), "Tauy", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Tauy", sc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("τ", "||"), "Taux", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Taux", sc));
		// These three resistance columns appear here only in fire analysis. For other types the
		// same values go to the design-data group at the end, so each type shows them once.
		if (IsAnalysisTypeFIR)
		{
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("β", "w"), "BetaW", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BetaW", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "w,Rd"), "EquivalentStressResistance", connectionChecksResourceProvider, TableType.MainTable), new ColValue("EquivalentStressResistance", sc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("0.9 σ"), "SigmaPerpendicularResistance", connectionChecksResourceProvider, TableType.MainTable), new ColValue("SigmaPerpendicularResistance", sc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckStress", chc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "c"), "Utcw", connectionChecksResourceProvider, TableType.MainTable), new ColValue("PlasticCapacity", chc));
		// RegBaseCol also receives the detailing setting captured in the constructor, unlike the
		// surrounding RegCol calls.
		RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
		RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
		if (!IsAnalysisTypeFIR)
		{
			RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "u"), "WeldFu", connectionChecksResourceProvider, TableType.DesignData), new ColValue("Fuw", sc));
			// In the design-data group BetaW is paired with cc, while the fire branch in the main
			// table pairs the same value with chc.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("β", "w"), "BetaW", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BetaW", cc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "w,Rd"), "EquivalentStressResistance", connectionChecksResourceProvider, TableType.DesignData), new ColValue("EquivalentStressResistance", sc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("0.9 σ"), "SigmaPerpendicularResistance", connectionChecksResourceProvider, TableType.DesignData), new ColValue("SigmaPerpendicularResistance", sc));
		}
		return RepTabMan;
	}
}
