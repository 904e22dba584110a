/*
 * Lays out the weld check table for the Chinese steel settings and chooses one of three column
 * sets by analysis type. Fire analysis registers the weld geometry, a fire-temperature column, and
 * the stress, strength and utilization columns. Fatigue hands the whole layout to
 * FatigueTablesHelper. Every other type registers the same geometry and stress columns plus a
 * detailing column. Headers take their text from two resource providers, and the method returns
 * the inherited table manager after registration.
 */
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.ModelProviders;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.CHN
{
	internal class WeldTablesCHN : TablesBase, ITableManagerProviderWelds
	{
		/// <summary>
		/// The settings object is kept whole rather than copied, so the detailing switch is read
		/// each time GetWelds runs the default branch.
		/// </summary>
		private SteelCHN steelSettings;

		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Supplies the header text for the weld length, element length, stress and design strength
		/// columns; the remaining headers come from connectionChecksResourceProvider.
		/// </summary>
		private IExplanationsResourceProvider explanationsResourceProvider;

		public WeldTablesCHN(AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCHN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, IExplanationsResourceProvider explanationsResourceProvider)
			: base(analysisType, cultureInfo)
		{
			this.steelSettings = steelSettings;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
		}

		public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
		{
			// The fire test comes first, so if both the fire and fatigue flags were set, the fire
			// layout would be used.
			if (base.IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
				RepTabMan.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider), new ColValue("JoinedItemName", scc));
				RepTabMan.RegCol(new ColNameHead("Electrode", connectionChecksResourceProvider), new ColValue("MaterialName", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("h", "e"), "ThroatThicknessWeldCHN", connectionChecksResourceProvider), new ColValue("DesignedThicknessStr", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "w"), "WeldL_CHN", explanationsResourceProvider), new ColValue("Length", plc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "we"), "WeldLwe_CHN", explanationsResourceProvider), new ColValue("LengthElem", plc));
				// This is the only column specific to fire analysis, placed between the weld
				// lengths and the load case.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider), new ColValue("FireTemperature", temp));
				RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "w"), "SigmaWeldCHN", explanationsResourceProvider), new ColValue("Fn", sc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "f", "w"), "WeldDesignStrengthCHN", explanationsResourceProvider), new ColValue("Rnd", sc));
				// The fire layout ends with Status and has no Detailing column.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", connectionChecksResourceProvider), new ColValue("UnityCheckStress", chc));
				RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			}
			else if (base.IsAnalysisTypeFAT)
			{
				// The shared helper registers all the fatigue columns, so no CHN-specific headers
				// or detailing column appear here.
				FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, connectionChecksResourceProvider);
			}
			else
			{
				RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
				RepTabMan.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider), new ColValue("JoinedItemName", scc));
				RepTabMan.RegCol(new ColNameHead("Electrode", connectionChecksResourceProvider), new ColValue("MaterialName", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("h", "e"), "ThroatThicknessWeldCHN", connectionChecksResourceProvider), new ColValue("DesignedThicknessStr", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "w"), "WeldL_CHN", explanationsResourceProvider), new ColValue("Length", plc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "we"), "WeldLwe_CHN", explanationsResourceProvider), new ColValue("LengthElem", plc));
				RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "w"), "SigmaWeldCHN", explanationsResourceProvider), new ColValue("Fn", sc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "f", "w"), "WeldDesignStrengthCHN", explanationsResourceProvider), new ColValue("Rnd", sc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", connectionChecksResourceProvider), new ColValue("UnityCheckStress", chc));
				// Read from the stored settings on each call and passed to RegBaseCol as the extra
				// argument for the Detailing column.
				bool baseCol = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
				RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), baseCol);
				RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			}
			// Returns the same inherited manager that the chosen branch registered its columns on.
			return RepTabMan;
		}
	}
}
