/*
 * Builds the report table layout for SNIP welds by registering header and value column pairs on
 * the inherited table manager. The analysis type selects one of three main-table layouts. Fire
 * adds a temperature column, fatigue delegates to the shared fatigue helper, and the remaining
 * case adds a detailing column whose registration receives a flag from the SNIP steel settings.
 * After the branch, all three cases append the same four design-data columns. Weld-specific
 * symbols take their captions from the explanations provider; all other headers use the checks
 * provider.
 */
namespace PrideZa.Connections.Report.Tables.SNIP;

using System.Collections.Generic;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using SyneLin.OpenModel.Message;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Globalization;
using GALVENO.UI.Common.Converters;
using PrideZa.ConnectionBasicTypes;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Model;
using PrideZa.ConnectionBasicTypes.Helpers;
using PrideZa.ConnectionBasicTypes.LocalizedEnumConverters;
using PrideZa.Connections.Report.Providers.CheckResults;
using PrideZa.Connections.Report.Providers.Section;


/// <summary>
/// Class for helping processing data for use in the welds table.
/// </summary>
internal class WeldTablesSNIP : TablesBase, ITableManagerProviderWelds
{
	/// <summary>
	/// SNIP steel settings, read only in the default branch to get the detailing flag.
	/// </summary>
	private readonly SteelRU steelRU;

	/// <summary>
	/// Caption source for general headers, the fatigue helper and every design-data column.
	/// </summary>
	private readonly IConnectionChecksResourceProvider checksResources;

	/// <summary>
	/// Caption source for the SNIP weld symbols: leg size, the two lengths and the weld force.
	/// </summary>
	private readonly IExplanationsResourceProvider explanations;

	/// <summary>
	/// Initializes a new instance of the <see cref="WeldTablesSNIP" /> class.
	/// </summary>
	/// <param name="analysisType">The analysis type.</param>
	/// <param name="cultureInfo">The culture information.</param>
	/// <param name="steelSettings">Current design code SNIP.</param>
	/// <param name="connectionChecksResourceProvider">The resource provider.</param>
	/// <param name="explanationsResourceProvider">The explanations resource provider.</param>
	public WeldTablesSNIP(AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelRU steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, IExplanationsResourceProvider explanationsResourceProvider)
		: base(analysisType, cultureInfo)
	{
		// No argument is checked here. The steel settings are dereferenced only when the default
		// layout is built.
		steelRU = steelSettings;
		checksResources = connectionChecksResourceProvider;
		explanations = explanationsResourceProvider;
	}

	/// <summary>
	/// Gets Welds table manager.
	/// </summary>
	/// <param name="designDataResults">The design results.</param>
	/// <returns>Tables manager.</returns>
	public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
	{
		// Fire is tested before fatigue, so when both properties report true, the fire layout is
		// used.
		if (base.IsAnalysisTypeFIR)
		{
			// The fire and default layouts share their columns except for the temperature column,
			// the utilization symbols and the detailing column.
			RepTabMan.RegCol(new ColNameHead("Item", checksResources, TableType.MainTable), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Edge", checksResources, TableType.MainTable), new ColValue("JoinedItemName", scc));
			RepTabMan.RegCol(new ColNameHead("Electrode", checksResources, TableType.MainTable), new ColValue("MaterialName", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("k", "f"), "weldLegSize", explanations, TableType.MainTable), new ColValue("LegSizeStr", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l"), "WeldL_SNIP", explanations, TableType.MainTable), new ColValue("Length", plc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "we"), "WeldLwe_SNIP", explanations, TableType.MainTable), new ColValue("LengthElemReduced", plc));
			// Only the fire layout shows the temperature, placed between the reduced length and
			// the load case.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", checksResources, TableType.MainTable), new ColValue("FireTemperature", temp));
			RepTabMan.RegCol(new ColNameHead("Loads", checksResources, TableType.MainTable), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N"), "Nweld_SNIP", explanations, TableType.MainTable), new ColValue("Fn", fc));
			// Fire utilizations use the symbol Ut with wm and bm subscripts, whereas the default
			// layout uses U with twm and tbm.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "wm"), "UtilizationWeldMetal", checksResources, TableType.MainTable), new ColValue("UnityCheckWeld", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "bm"), "UtilizationBaseMetal", checksResources, TableType.MainTable), new ColValue("UnityCheckBaseMetal", chc));
			RepTabMan.RegCol(new ColNameHead("Status", checksResources, TableType.MainTable), new ColValue("CheckStatus", csc));
		}
		else if (base.IsAnalysisTypeFAT)
		{
			// The helper supplies all fatigue main-table columns. The design-data columns after
			// the branch are still appended.
			FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, checksResources);
		}
		else
		{
			// Default layout for analysis types other than fire and fatigue.
			RepTabMan.RegCol(new ColNameHead("Item", checksResources, TableType.MainTable), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Edge", checksResources, TableType.MainTable), new ColValue("JoinedItemName", scc));
			RepTabMan.RegCol(new ColNameHead("Electrode", checksResources, TableType.MainTable), new ColValue("MaterialName", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("k", "f"), "weldLegSize", explanations, TableType.MainTable), new ColValue("LegSizeStr", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l"), "WeldL_SNIP", explanations, TableType.MainTable), new ColValue("Length", plc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "we"), "WeldLwe_SNIP", explanations, TableType.MainTable), new ColValue("LengthElemReduced", plc));
			RepTabMan.RegCol(new ColNameHead("Loads", checksResources, TableType.MainTable), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N"), "Nweld_SNIP", explanations, TableType.MainTable), new ColValue("Fn", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "twm"), "UtilizationWeldMetal", checksResources, TableType.MainTable), new ColValue("UnityCheckWeld", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "tbm"), "UtilizationBaseMetal", checksResources, TableType.MainTable), new ColValue("UnityCheckBaseMetal", chc));
			// The detailing switch is read from the general analysis settings at the moment the
			// table is requested.
			bool detailing = steelRU.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
			// Unlike the other registrations, RegBaseCol receives the settings flag alongside the
			// column pair; the value is the per-weld detailing status property.
			RepTabMan.RegBaseCol(new ColNameHead("Detailing", checksResources, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), detailing);
			RepTabMan.RegCol(new ColNameHead("Status", checksResources, TableType.MainTable), new ColValue("CheckStatus", csc));
		}

		// Design-data columns common to all three layouts, registered after the branch-specific
		// main-table columns.
		RepTabMan.RegCol(new ColNameHead("MaterialCaption", checksResources, TableType.DesignData), new ColValue("MaterialName", scc));
		// Shows the standard weld strength from the result's Fuw property.
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "wun"), "WeldStrengthStandard", checksResources, TableType.DesignData), new ColValue("Fuw", sc));
		// Weld position and welding type are enum-valued properties, each rendered through its own
		// new generic enum converter.
		RepTabMan.RegCol(new ColNameHead("FlatPosition", checksResources, TableType.DesignData), new ColValue("WeldPositionSNIP", new GenericEnumConverter()));
		RepTabMan.RegCol(new ColNameHead("WeldingType", checksResources, TableType.DesignData), new ColValue("WeldingTypeSNIP", new GenericEnumConverter()));
		// Returns the inherited manager, now holding both main-table and design-data columns.
		return RepTabMan;
	}
}
