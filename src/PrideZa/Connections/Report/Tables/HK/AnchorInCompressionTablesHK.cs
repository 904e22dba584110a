/*
 * Builds the report table layout for anchors carrying compression in the HK branch:
 * GetAnchorsInCompression registers four main-table columns on the inherited RepTabMan and returns
 * it. Headers come from the resource provider given to the constructor, and each column reads its
 * value from one FPN field through a format delegate.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;

using System.Collections.Generic;
using System.Globalization;


namespace PrideZa.Connections.Report.Tables.HK
{
	internal class AnchorInCompressionTablesHK : TablesBase, ITableManagerProviderAnchorsInCompression
	{
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		public AnchorInCompressionTablesHK(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)

			: base(analysisType, cultureInfo)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}


		/// <summary>
		/// Registers the same four columns for every analysis type, with no fatigue branch unlike
		/// AnchorTablesHK; name and load case use the current culture while both force columns are
		/// formatted with two decimals.
		/// </summary>
		public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
		{
			RepTabMan.RegCol(new ColNameHead(Locks.LblItem, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Name, FormatCurrentCulture));
			RepTabMan.RegCol(new ColNameHead(Locks.TPrimBoltLoadCase, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LoadCase, FormatCurrentCulture));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "c"), "BoltCompressionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltTensionForce, FormatTwoDec));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "tot"), "BoltShearForceHK", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltShearForce, FormatTwoDec));

			return RepTabMan;
		}

	}
}
