/*
 * Registers the anchor report columns on the table manager inherited from TablesBase and returns
 * that manager. The analysis type given to the constructor chooses between the fatigue column set
 * from FatigueTablesHelper and the standard layout. In the standard layout, the anchor results
 * decide which columns are visible and, through the mortar contact test, whether the steel shear
 * resistance goes into the main table or into design data. Each column pairs a header with a
 * property name and one of the base class converters, and the order of registration is the order
 * of the columns.
 */
using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using System.Globalization;
using System.Resources;
using CI.Common.UnitConverters;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.Report.Tables.Common;

namespace PrideZa.Connections.Report.Tables.SNIP
{
	/// <summary>
	/// Builds the anchor tables: a fatigue layout for fatigue analysis, otherwise forces, concrete
	/// and steel resistances, utilizations and design data.
	/// </summary>
	internal class AnchorTablesSNIP : TablesBase, ITableManagerProviderAnchors
	{
		/// <summary>
		/// Read only in GetAnchors, to get the detailing switch.
		/// </summary>
		private PrideZa.ConnectionBasicTypes.SharedSettings.Models.SteelRU steelRu;

		/// <summary>
		/// Supplies the header texts for every column, both here and in the fatigue helper.
		/// </summary>
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		/// <summary>
		/// Looks up code references for the resistance headers; GetAnchors throws if it is null.
		/// </summary>
		private ResourceManager codeReferenceManager;

		/// <summary>
		/// Turns the anchor results into visible properties, and is used only outside fatigue
		/// analysis.
		/// </summary>
		private IAnchorageViewFactory anchorageViewFactory;

		/// <summary>
		/// Stores the dependencies without checking them; TablesBase keeps the analysis type and
		/// uses the culture to create the manager.
		/// </summary>
		public AnchorTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelRU steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
			: base(analysisType, cultureInfo)
		{
			steelRu = steelSettings;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.codeReferenceManager = codeReferenceManager;
			this.anchorageViewFactory = anchorageViewFactory;
		}

		/// <summary>
		/// The manager belongs to the instance, so a second call adds every column again.
		/// </summary>
		public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
		{
			// The null check runs before the branch, so a missing code reference manager also
			// fails in fatigue analysis, even though the fatigue helper never receives it.
			if (codeReferenceManager == null) throw new ArgumentNullException("codeReferenceManager");
			// Fatigue analysis uses its own column set and skips view properties and all the
			// columns below.
			if (IsAnalysisTypeFAT)
			{
				// The helper registers its columns onto this same manager, using the same resource
				// provider.
				FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
			}
			else
			{
				RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));
				RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
				RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
				// Both the caption key and the value are BoltTensionForce here, while the
				// compression table shows the same value under a compressive force caption.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "an"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltTensionForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "an"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearForce", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "an"), "BendingMoment", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltMomentForce", mc));
				// The concrete tension resistances (cone breakout, then pull-out) each carry a
				// code reference key for their header.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "ult,c"), "EN_Anchors_Nrdc", codeReferenceManager, "Anchor_TensionBreakout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConeBreakoutResistance", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "ult,p"), "EN_Anchors_Nrdp", codeReferenceManager, "Anchor_Pullout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcretePullOutResistance", fc));
				// Computed once because it decides where the steel shear resistance appears.
				bool isBasePlateContactTypeMortar = TablesHelper.IsBasePlateContactTypeMortar(anchorResults);
				// With mortar contact the steel shear resistance includes a lever arm and goes
				// into the main table; without it the plain value goes into design data. Exactly
				// one of the two is registered.
				if (isBasePlateContactTypeMortar)
				{
					// In the mortar case, this column sits between the pull-out and the shear
					// breakout columns.
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear_LeverArm", connectionChecksResourceProvider, TableType.MainTable), new ColValue("BoltShearResistanceAnchorLeverArm", fc));
				}
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,c"), "EN_Anchors_Vrdc", codeReferenceManager, "Anchor_ShearBreakout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcreteShearBreakOutResistance", fc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,cp"), "EN_Anchors_Vrdcp", codeReferenceManager, "Anchor_Pryout", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ConcretePryOutfailureResistance", fc));
				// The two maximum utilizations for tension and shear come first, followed by the
				// three tension and shear interactions: combined, steel only, then concrete only.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckTensionMax", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShear", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShearSteel", chc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", connectionChecksResourceProvider, TableType.MainTable), new ColValue("InteractionTensionShearConcrete", chc));
				// The detailing column is always registered and only its visibility follows the
				// steel settings.
				bool visibility = steelRu.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
				// RegBaseCol takes the visibility flag, which RegCol does not.
				RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), visibility);
				RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
				// Design data columns begin here: grade, steel tension resistance, the plain shear
				// resistance when there is no mortar, then bending.
				RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "ult,s"), "EN_AnchorTensionResistance", codeReferenceManager, "Anchor_Tension", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltTensionResistance", fc));
				// The counterpart of the mortar branch above.
				if (!isBasePlateContactTypeMortar)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "ult,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistanceAnchor", fc));
				}
				// Uses the same StandOffBending code reference as the compression table.
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "ult,s"), "EN_AnchorBendingResistance", codeReferenceManager, "StandOffBending", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MomentResistance", mc));
			}
			// Both branches return the same manager instance.
			return RepTabMan;
		}
	}
}
