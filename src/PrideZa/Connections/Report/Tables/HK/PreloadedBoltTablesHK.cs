/*
 * Defines the column layout of the preloaded bolt check report table. The constructor copies the
 * detailing flag from the SteelHKG settings. GetPreloadedBolts then registers one fixed set of
 * columns on the inherited RepTabMan, without branching on the analysis type, and returns that
 * manager.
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
	internal class PreloadedBoltTablesHK : TablesBase, ITableManagerProviderPreloadedBolts
	{
		PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider _connectionChecksResourceProvider;
		private readonly bool isDetailing;

		public PreloadedBoltTablesHK(AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, SteelHKG steelSettings, PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
		{
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
			// The flag is copied once into a bool; steelSettings must be non-null or this line
			// throws.
			this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		/// <summary>
		/// Unlike the ordinary bolt table, this table has no separate tension or shear utilisation
		/// columns. Only the combined Ut_ts interaction is shown, alongside the preload P_0.
		/// </summary>
		public ReportTableManager GetPreloadedBolts()
		{
			RepTabMan.RegCol(new ColNameHead("Item", _connectionChecksResourceProvider), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("GradeCaption", _connectionChecksResourceProvider), new ColValue("BoltAssemblyName", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", _connectionChecksResourceProvider), new ColValue("LoadCase", scc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "tot"), "BoltTensionForceHK", _connectionChecksResourceProvider), new ColValue("BoltTensionForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "s"), "BoltShearForceHK", _connectionChecksResourceProvider), new ColValue("BoltShearForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "0"), "BoltPreloadedForceHK", _connectionChecksResourceProvider), new ColValue("BoltPreloadedForce", fc));
			// The slip resistance header P_SL is paired with the BoltShearResistance value, the
			// same value the ordinary bolt table shows under P_s.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", "SL"), "PreBoltSlipResHK", _connectionChecksResourceProvider), new ColValue("BoltShearResistance", fc));
			RepTabMan.RegCol(new ColValHead( new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", _connectionChecksResourceProvider), new ColValue("InteractionTensionShear", chc));
			// As in the ordinary bolt table, the detailing column goes through RegBaseCol with the
			// flag captured in the constructor.
			RepTabMan.RegBaseCol(new ColNameHead("Detailing", _connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
			RepTabMan.RegCol(new ColNameHead("Status", _connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			return RepTabMan;
		}
	}
}
