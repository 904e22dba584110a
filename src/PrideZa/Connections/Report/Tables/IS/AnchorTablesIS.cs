/*
 * Builds the report table layout for IS anchors by registering header and value column pairs on
 * the inherited table manager. Fatigue analysis hands the whole layout to the shared fatigue
 * helper. Every other analysis type sets visibility from the results, then registers load,
 * resistance, breakout, utilization and status columns. Whether the base plate contact is mortar
 * decides where the steel shear resistance appears: in the main table with the lever-arm clause,
 * or in the design-data table with the plain shear clause. Clause references come from static IS
 * constants or, for design-data resistances, from the injected resource manager by key.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
namespace PrideZa.Connections.Report.Tables.IS;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using SyneLin.OpenModel.Connection;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Providers.CheckResults;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.SteelCommon.Translations;

/// <summary>
/// Class for helping processing data for use in anchors table.
/// </summary>
internal class AnchorTablesIS : TablesBase, ITableManagerProviderAnchors
{
	/// <summary>
	/// Supplies the caption text for each header, including the fatigue columns built by the
	/// helper.
	/// </summary>
	private readonly IConnectionChecksResourceProvider checksResources;

	/// <summary>
	/// Resource manager that design-data headers query by key for their clause text. It may be null
	/// after construction.
	/// </summary>
	private readonly ResourceManager codeReferences;

	/// <summary>
	/// Derives the visible-property set from the anchor results; used only outside fatigue
	/// analysis.
	/// </summary>
	private readonly IAnchorageViewFactory viewFactory;

	/// <summary>
	/// Initializes a new instance of the <see cref="AnchorTablesIS" /> class.
	/// </summary>
	/// <param name="analysisType">The analysis type.</param>
	/// <param name="cultureInfo">The culture information.</param>
	/// <param name="connectionChecksResourceProvider">The resource provider.</param>
	/// <param name="codeReferenceManager">The resource manager for IS code.</param>
	/// <param name="anchorageViewFactory">The anchorage view factory.</param>
	public AnchorTablesIS(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
		: base(analysisType, cultureInfo)
	{
		// Values are stored unchecked; only the code-reference manager is tested later, in
		// GetAnchors.
		checksResources = connectionChecksResourceProvider;
		codeReferences = codeReferenceManager;
		viewFactory = anchorageViewFactory;
	}

	/// <summary>
	/// Gets anchor table manager.
	/// </summary>
	/// <param name="anchorResults">List of anchor results.</param>
	/// <returns>Tables manager.</returns>
	public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
	{
		// The check runs before the analysis branch, so a null resource manager fails even the
		// fatigue layout, which never uses it.
		if (codeReferences == null) throw new ArgumentNullException("codeReferenceManager");
		// The fatigue layout is the helper's columns alone. No view properties are set, and the
		// result list is not read.
		if (IsAnalysisTypeFAT)
		{
			FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, checksResources);
		}
		else
		{
			// Visibility comes from the passed results and is applied before any column is
			// registered.
			RepTabMan.SetVisibleProperties(viewFactory.GetViewProperties(anchorResults));
			RepTabMan.RegCol(new ColNameHead("Item", checksResources, TableType.MainTable), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", checksResources, TableType.MainTable), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "Ld"), "BoltTensionForce", checksResources, TableType.MainTable), new ColValue("BoltTensionForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Ld"), "BoltShearForce", checksResources, TableType.MainTable), new ColValue("BoltShearForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Ld"), "BendingMoment", checksResources, TableType.MainTable), new ColValue("BoltMomentForce", mc));
			// With mortar contact, the steel shear resistance is shown per row in the main table.
			// Its value is read from the lever-arm variant of the result and cited with the static
			// lever-arm clause.
			if (TablesHelper.IsBasePlateContactTypeMortar(anchorResults))
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", CodeReferences.IS.Anchor_Shear_LeverArm, checksResources, TableType.MainTable), new ColValue("BoltShearResistanceAnchorLeverArm", fc));
			}

			// Concrete cone and shear breakout resistances cite static IS clause constants.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "Rd,c"), "EN_Anchors_Nrdc", CodeReferences.IS.Anchor_TensionBreakout, checksResources, TableType.MainTable), new ColValue("ConeBreakoutResistance", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", CodeReferences.IS.Anchor_ShearBreakout, checksResources, TableType.MainTable), new ColValue("ConcreteShearBreakOutResistance", fc));
			// Utilizations follow for tension, for shear, and for the three tension-shear
			// interactions: overall, steel only and concrete only.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", checksResources, TableType.MainTable), new ColValue("UnityCheckTensionMax", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", checksResources, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", checksResources, TableType.MainTable), new ColValue("InteractionTensionShear", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", checksResources, TableType.MainTable), new ColValue("InteractionTensionShearSteel", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", checksResources, TableType.MainTable), new ColValue("InteractionTensionShearConcrete", chc));
			RepTabMan.RegCol(new ColNameHead("Status", checksResources, TableType.MainTable), new ColValue("CheckStatus", csc));
			// From here the columns go to the design-data table.
			RepTabMan.RegCol(new ColNameHead("GradeCaption", checksResources, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
			// Tension resistance cites its clause through the resource manager, keyed
			// "Anchor_Tension", with no format arguments.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "Rd,s"), "EN_AnchorTensionResistance", codeReferences, "Anchor_Tension", Array.Empty<string>(), checksResources, TableType.DesignData), new ColValue("BoltTensionResistance", fc));
			// This is the same test as above, inverted. For an unchanged list, the steel shear
			// resistance is therefore registered exactly once: in the main table when contact is
			// mortar, in design data otherwise.
			if (!TablesHelper.IsBasePlateContactTypeMortar(anchorResults))
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferences, "Anchor_Shear", Array.Empty<string>(), checksResources, TableType.DesignData), new ColValue("BoltShearResistanceAnchor", fc));
			}

			// Bending resistance is registered in both contact cases and always uses the lever-arm
			// key, even when shear cites the plain shear clause.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Rd,s"), "EN_StandOffAnchorBendingResistance", codeReferences, "Anchor_Shear_LeverArm", Array.Empty<string>(), checksResources, TableType.DesignData), new ColValue("MomentResistance", mc));
		}

		// Returns the inherited manager; in the fatigue case it holds only the helper's columns.
		return RepTabMan;
	}
}
