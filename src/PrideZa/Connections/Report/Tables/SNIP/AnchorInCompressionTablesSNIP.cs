/*
 * Defines the report table layout for anchors in compression: it registers columns on the table
 * manager inherited from TablesBase and returns that manager. Each column pairs a header with the
 * name of a property on the result rows and with a converter that formats that property. The
 * header comes from the resource provider, or from a HeaderSymbol plus caption key, with some also
 * linking a code reference. Columns go either to the main table or to the design data table. The
 * anchor results only feed the view factory, which decides which properties are shown.
 */
using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using System.Globalization;
using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using System.Resources;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.Connections.Report.Tables.SNIP
{
	/// <summary>
	/// Builds anchor-in-compression tables using the steel settings, resource lookups and view
	/// factory supplied at construction.
	/// </summary>
	internal class AnchorInCompressionTablesSNIP : TablesBase, ITableManagerProviderAnchorsInCompression
	{
		/// <summary>
		/// Steel settings, read only for the Detailing flag that decides whether the detailing
		/// column is shown.
		/// </summary>
		private PrideZa.ConnectionBasicTypes.SharedSettings.Models.SteelRU steelRu;

		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Resource source for the code reference keys on resistance headers; checked for null only
		/// when the table is built.
		/// </summary>
		private ResourceManager codeReferenceManager;

		private IAnchorageViewFactory anchorageViewFactory;

		public AnchorInCompressionTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelRU steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
			: base(analysisType, cultureInfo)
		{
			steelRu = steelSettings;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.codeReferenceManager = codeReferenceManager;
			this.anchorageViewFactory = anchorageViewFactory;
		}

		public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
		{
			// The check runs before any column is registered, so a missing manager leaves the
			// table untouched instead of half built.
			if (codeReferenceManager == null) throw new ArgumentNullException("codeReferenceManager");
			// Visibility is set from the actual results before the columns are added, so the view
			// factory can hide properties the given anchors do not use.
			RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));
			RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
			// The compressive force header is filled from the BoltTensionForce property, formatted
			// as a force.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c,an"), "AUS_StandOffAnchorCompressiveForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "an"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "an"), "BendingMoment", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltMomentForce", mc));
			// Header overloads that take codeReferenceManager and a second key (here
			// "Anchor_ShearBreakout") attach a code reference to the caption as well.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,c"), "EN_Anchors_Vrdc", codeReferenceManager, "Anchor_ShearBreakout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcreteShearBreakOutResistance", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,cp"), "EN_Anchors_Vrdcp", codeReferenceManager, "Anchor_Pryout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcretePryOutfailureResistance", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteelEN", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShearSteel", chc));
			// Read on every call, so a change to the Detailing setting shows up the next time the
			// table is built.
			bool visibility = steelRu.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
			// Registered as a base column with an explicit visibility flag, unlike the others; the
			// boolean status is shown as OK / not OK text.
			RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), visibility);
			RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
			// From here on, columns go to the design data table instead of the main table.
			RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
			RepTabMan.RegCol(new ColNameHead("GapCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("StandOffGap", plc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "c,ult"), "EN_AnchorCompressionResistance", codeReferenceManager, "StandOffCompression", connectionChecksResourceProvider, TableType.DesignData), new ColValue("CompressionResistance", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistanceAnchor", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "ult,s"), "EN_AnchorBendingResistance", codeReferenceManager, "StandOffBending", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MomentResistance", mc));
			// Returns the same manager instance that TablesBase created, so every call works on
			// that one object.
			return RepTabMan;
		}
	}
}
