/*
 * Defines which columns the bolt check report table shows for each analysis type. Every column
 * pairs a header resource key, passed together with the resource provider, with the name of a
 * result value. The columns are registered on the RepTabMan inherited from TablesBase, and that
 * manager is returned. The constructor copies the detailing flag from the SteelHKG settings.
 * GetBolts then branches on the analysis type: fire adds a temperature column and keeps the
 * tension and shear resistances in the main table, fatigue hands the whole layout to
 * FatigueTablesHelper, and every other type moves those resistances into design-data columns and
 * adds a detailing column.
 */
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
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
	internal class BoltTablesHK : TablesBase, ITableManagerProviderBolts
	{
		/// <summary>
		/// Resource provider handed to every header object this class creates; it is set once, in
		/// the constructor.
		/// </summary>
		PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider _connectionChecksResourceProvider;
		private readonly bool isDetailing;

		public BoltTablesHK(AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, SteelHKG steelSettings, PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
		{
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
			// The setting is copied into a bool, so later changes to steelSettings do not reach
			// this instance; steelSettings must be non-null or this line throws.
			this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		/// <summary>
		/// Registers the columns for the current analysis type and returns RepTabMan. FIR is tested
		/// before FAT, so if both flags were true the fire layout would be used.
		/// </summary>
		public ReportTableManager GetBolts()
		{
			if (IsAnalysisTypeFIR == true)
            {
				// In the fire layout the temperature column θ follows the grade, and P_t and P_s
				// stay among the ordinary columns. This branch registers no design-data columns
				// and no detailing column.
				RepTabMan.RegCol(new ColNameHead("Item", _connectionChecksResourceProvider), new ColValue("Name", scc));
				RepTabMan.RegCol(new ColNameHead("GradeCaption", _connectionChecksResourceProvider), new ColValue("BoltAssemblyName", scc));
				RepTabMan.RegCol(new ColValHead( new HeaderSymbol("θ"), "FireTemperature", _connectionChecksResourceProvider), new ColValue("FireTemperature", temp));
				RepTabMan.RegCol(new ColNameHead("Loads", _connectionChecksResourceProvider), new ColValue("LoadCase", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "tot"), "BoltTensionForceHK", _connectionChecksResourceProvider), new ColValue("BoltTensionForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "s"), "BoltShearForceHK", _connectionChecksResourceProvider), new ColValue("BoltShearForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "t"), "BoltTensionResistanceHK", _connectionChecksResourceProvider), new ColValue("BoltTensionResistance", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "s"), "BoltShearResistanceHK", _connectionChecksResourceProvider), new ColValue("BoltShearResistance", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "bb"), "BoltBearingResistanceHK", _connectionChecksResourceProvider), new ColValue("BearingResistance_Bolt", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "bs"), "BoltConPartBearingResistanceHK", _connectionChecksResourceProvider), new ColValue("BearingResistance_ConParts", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", _connectionChecksResourceProvider), new ColValue("UnityCheckTension", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", _connectionChecksResourceProvider), new ColValue("UnityCheckShearMax", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", _connectionChecksResourceProvider), new ColValue("InteractionTensionShear", chc));
				RepTabMan.RegCol(new ColNameHead("Status", _connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			}
			else if (IsAnalysisTypeFAT == true)
            {
				// All fatigue columns come from the shared helper; nothing else is registered in
				// this branch.
				FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, _connectionChecksResourceProvider);
			}
			else
			{
				// Default layout, used for any analysis type that is neither FIR nor FAT.
				RepTabMan.RegCol(new ColNameHead("Item", _connectionChecksResourceProvider), new ColValue("Name", scc));
				RepTabMan.RegCol(new ColNameHead("GradeCaption", _connectionChecksResourceProvider), new ColValue("BoltAssemblyName", scc));
				RepTabMan.RegCol(new ColNameHead("Loads", _connectionChecksResourceProvider), new ColValue("LoadCase", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "tot"), "BoltTensionForceHK", _connectionChecksResourceProvider), new ColValue("BoltTensionForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "s"), "BoltShearForceHK", _connectionChecksResourceProvider), new ColValue("BoltShearForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "bb"), "BoltBearingResistanceHK", _connectionChecksResourceProvider), new ColValue("BearingResistance_Bolt", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "bs"), "BoltConPartBearingResistanceHK", _connectionChecksResourceProvider), new ColValue("BearingResistance_ConParts", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", _connectionChecksResourceProvider), new ColValue("UnityCheckTension", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", _connectionChecksResourceProvider), new ColValue("UnityCheckShearMax", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", _connectionChecksResourceProvider), new ColValue("InteractionTensionShear", chc));
				// Unlike its neighbours, the detailing column goes through RegBaseCol, together
				// with the isDetailing flag captured in the constructor.
				RepTabMan.RegBaseCol(new ColNameHead("Detailing", _connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
				RepTabMan.RegCol(new ColNameHead("Status", _connectionChecksResourceProvider), new ColValue("CheckStatus", csc));

				// design data
				RepTabMan.RegCol(new ColNameHead("GradeCaption", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
				// Here P_t and P_s are tagged TableType.DesignData, while the fire branch
				// registers the same two values as ordinary columns.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "t"), "BoltTensionResistanceHK", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "s"), "BoltShearResistanceHK", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistance", fc));
			}

			// All three branches return this same manager, carrying whatever columns were just
			// registered on it.
			return RepTabMan;
		}
	}
}
