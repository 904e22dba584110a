/*
 * Builds the column layout for the Canadian preloaded bolt check report. It registers twelve main
 * table columns in a fixed order on the inherited table manager: item, grade, load case, tension
 * and shear forces, their resistances, three utilizations, detailing status and overall status.
 * The constructor reads the detailing setting from the Canadian steel settings, and only the
 * detailing column uses it.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Checks;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Globalization;

using TableType = PrideZa.Connections.Report.Helpers.TableType;

namespace PrideZa.Connections.Report.Tables.CAN
{
	internal class PreloadedBoltTablesCAN : TablesBase, ITableManagerProviderPreloadedBolts
	{
		#region private
		private IConnectionChecksResourceProvider csResourceProvider;
		/// <summary>
		/// Copied once from the settings at construction, so later changes to the settings object
		/// do not reach this instance.
		/// </summary>
		private readonly bool isDetailing;
		#endregion

		public PreloadedBoltTablesCAN(
						ConnectionHeaderData.AnalysisCheckType analysisType,
						CultureInfo cultureInfo,
						SteelCAN steelSettings,
						IConnectionChecksResourceProvider connectionChecksResourceProvider
						) :
						base(analysisType, cultureInfo)
		{
			csResourceProvider = connectionChecksResourceProvider;
			// A null steelSettings, or a null link anywhere in this settings chain, throws here at
			// construction.
			isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		/// <summary>
		/// Takes no result data, so the layout depends only on what the constructor stored.
		/// </summary>
		public ReportTableManager GetPreloadedBolts()
		{
			// Item Name
			RepTabMan.RegCol(new ColNameHead("Item", csResourceProvider, TableType.MainTable),
							new ColValue("Name", scc));
			// Assembly Name
			RepTabMan.RegCol(new ColNameHead("GradeCaption", csResourceProvider, TableType.MainTable),
							new ColValue("BoltAssemblyName", scc));
			// Loads
			RepTabMan.RegCol(new ColNameHead("Loads", csResourceProvider, TableType.MainTable),
							new ColValue("LoadCase", scc));
			// Tension Force
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "f"), "CISC_BoltTensionForce", csResourceProvider, TableType.MainTable),
							new ColValue("BoltTensionForce", fc));
			// Shear Force
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "f"), "BoltShearForcePre", csResourceProvider, TableType.MainTable),
							new ColValue("BoltShearForce", fc));
			// Tension Resistance Tr
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "r"), "BoltTensionResistanceTr", csResourceProvider, TableType.MainTable),
							new ColValue("BoltTensionResistance", fc));
			// Shear Resistance Vs
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "s"), "SlipResistanceVs", csResourceProvider, TableType.MainTable),
							new ColValue("BoltShearResistance", fc));
			// Utilization - Tension
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", csResourceProvider, TableType.MainTable),
							new ColValue("UnityCheckTension", chc));
			// Utilization - Shear
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", csResourceProvider, TableType.MainTable),
							new ColValue("UnityCheckShear", chc));
			// Utilization Tension and Shear
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", csResourceProvider, TableType.MainTable),
							new ColValue("InteractionTensionShear", chc));
			// Detailing
			RepTabMan.RegBaseCol(new ColNameHead("Detailing", csResourceProvider, TableType.MainTable),
							new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
			// Check Status
			RepTabMan.RegCol(new ColNameHead("Status", csResourceProvider, TableType.MainTable),
							new ColValue("CheckStatus", csc));
			// The returned manager holds all twelve columns. The Detailing column is registered
			// through RegBaseCol with the stored detailing flag as an extra argument; the other
			// eleven go through RegCol.
			return RepTabMan;
		}
	}
}
