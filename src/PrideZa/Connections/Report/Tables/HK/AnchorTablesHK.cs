/*
 * Builds the HK anchor result table layout and returns the inherited RepTabMan with its columns
 * registered. GetAnchors picks one of two column sets by analysis type: fatigue analyses hand the
 * table manager to FatigueTablesHelper, which fills it with the shared fatigue bolt-or-anchor
 * columns, and every other type gets four HK columns for item, load case, total tension force and
 * shear force.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.Connections.Report.Providers;
using System.Globalization;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables.HK
{
	internal class AnchorTablesHK : TablesBase, ITableManagerProviderAnchors
	{
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;
				
		public AnchorTablesHK(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
			: base(analysisType, cultureInfo)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}


		public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
		{
			// Fatigue takes precedence: when IsAnalysisTypeFAT is true none of the four HK columns
			// below are registered.
			if (IsAnalysisTypeFAT)
			{
				FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
			}
			else
			{
				RepTabMan.RegCol(new ColNameHead(Locks.LblItem, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Name, FormatCurrentCulture));
				RepTabMan.RegCol(new ColNameHead(Locks.TPrimBoltLoadCase, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LoadCase, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "tot"), "BoltTensionForceHK", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltTensionForce, FormatTwoDec));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "s"), "BoltShearForceHK", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltShearForce, FormatTwoDec));
			}

			return RepTabMan;
        }
	}
}
