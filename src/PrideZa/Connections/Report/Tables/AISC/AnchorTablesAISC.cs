/*
 * Builds the AISC report tables for anchors and chooses between a fatigue layout and a standard
 * one by the analysis type held in the base class. For fatigue, a shared helper registers all
 * columns. Otherwise GetAnchors sets visible properties from the results and registers a main
 * table of tension, shear and moment forces, five concrete resistances, five utilizations,
 * detailing and status. It then registers a design data table. The design data columns depend on
 * whether the base plate contact type is a gap and, when it is not, on the anchor type of the
 * first result.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.PresentationLogic.CheckTables.Helpers;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using SyneLin.Connections.Data;

namespace PrideZa.Connections.Report.Tables.AISC;

/// <summary>
/// Tables AISC anchors
/// </summary>
internal class AnchorTablesAISC : TablesBase, ITableManagerProviderAnchors
{
	/// <summary>
	/// Connection check manager resource provider
	/// </summary>
	private IConnectionChecksResourceProvider resourceProvider;
	/// <summary>
	/// Code reference provider
	/// </summary>
	private ICodeReferenceProvider codeReferenceProvider;
	/// <summary>
	/// Anchorage view type of the calculated result
	/// </summary>
	private IAnchorageViewFactory anchorageViewFactory;
	/// <summary>
	/// Value indicating when visibility of the detailing column is turned off in case that checkbox is unselected
	/// </summary>
	private readonly bool isDetailing;

	/// <summary>
	/// Initializes a new instance of the <see cref="AnchorTablesAISC"/> class.
	/// Anchor AISC protocol tables
	/// </summary>
	/// <param name="analysisType">Analysis type</param>
	/// <param name="cultureInfo">Culture info to determine decimal separator</param>
	/// <param name="steelSettings">Steel settings</param>
	/// <param name="connectionChecksResourceProvider">Connection checks resource provider</param>
	/// <param name="codeReferenceProvider">Code reference provider</param>
	/// <param name="anchorageViewFactory">Component anchorage view factory</param>
	public AnchorTablesAISC(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, IAnchorageViewFactory anchorageViewFactory)
		: base(analysisType, cultureInfo)
	{
		// The constructor mirrors the compression table class: the same providers are stored, and
		// the detailing flag is copied once from the US steel settings.
		this.resourceProvider = connectionChecksResourceProvider;
		this.codeReferenceProvider = codeReferenceProvider;
		this.anchorageViewFactory = anchorageViewFactory;
		isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
	}

	/// <summary>
	/// Gets the anchors.
	/// </summary>
	/// <param name="anchorResults">The anchor results</param>
	/// <returns>The table manager with all the tables</returns>
	public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
	{
		//FAT
		if (IsAnalysisTypeFAT)
		{
			// Fatigue analysis hands the whole registration to the shared fatigue helper;
			// anchorResults is not read in this branch, and no view properties are set.
			FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, resourceProvider);
		}
		else
		{
			// First() throws InvalidOperationException on an empty list, so the non-fatigue path
			// needs at least one result; the anchor type of that first result alone decides the
			// design data code references for every row.
			AnchorType anchorType = anchorResults.First().AnchorType;

			// Visible properties come from the whole list, not just the first result, and are set
			// before any column is registered.
			var viewProperties = anchorageViewFactory.GetViewProperties(anchorResults);
			RepTabMan.SetVisibleProperties(viewProperties);

			//Main table
			RepTabMan.RegCol(
				new ColNameHead("Item", resourceProvider, TableType.MainTable),
				new ColValue("Name", _stringColumn));
			RepTabMan.RegCol(
				new ColNameHead("Loads", resourceProvider, TableType.MainTable),
				new ColValue("LoadCase", _stringColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("N", "f"), "BoltTensionForce", resourceProvider, TableType.MainTable),
				new ColValue("BoltTensionForce", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("V"), "BoltShearForce", resourceProvider, TableType.MainTable),
				new ColValue("BoltShearForce", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("M"), "CISC_AnchorGapBendingMoment", resourceProvider, TableType.MainTable),
				new ColValue("BoltMomentForce", _momentColumn));
			// The five concrete resistance columns each carry a concrete code reference fetched by
			// enum, and their symbols start with the &#981; character reference, unlike the Vcbg
			// and Vcp headers of the compression table.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("&#981;N", "cbg"), "AISC_Anchors_Ncbg", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Ncbg), resourceProvider, TableType.MainTable),
				new ColValue("ConeBreakoutResistance", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("&#981;N", "p"), "AISC_Anchors_Np", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Np), resourceProvider, TableType.MainTable),
				new ColValue("ConcretePullOutResistance", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("&#981;N", "sb"), "AISC_Anchors_Nsb", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Nsb), resourceProvider, TableType.MainTable),
				new ColValue("ConcreteEdgeFailureResistance", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("&#981;V", "cbg"), "AISC_Anchors_Vcbg", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Vcbg), resourceProvider, TableType.MainTable),
				new ColValue("ConcreteShearBreakOutResistance", _forceColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("&#981;V", "cp"), "AISC_Anchors_Vcp", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Vcp), resourceProvider, TableType.MainTable),
				new ColValue("ConcretePryOutfailureResistance", _forceColumn));
			// Five utilization columns follow: tension, shear and their interaction, then the
			// interaction split into steel and concrete parts; the compression table has only the
			// shear column and the two split columns.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", resourceProvider, TableType.MainTable),
				new ColValue("UnityCheckTensionMax", _percentageColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", resourceProvider, TableType.MainTable),
				new ColValue("UnityCheckShearMax", _percentageColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", resourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShear", _percentageColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", resourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShearSteel", _percentageColumn));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", resourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShearConcrete", _percentageColumn));
			// The detailing column is shown or hidden by the flag captured at construction, as in
			// the compression table.
			RepTabMan.RegBaseCol(
				new ColNameHead("Detailing", resourceProvider, TableType.MainTable),
				new ColValue("IsDetailingStatusForReportOK", _boolYesNoColumn),
				isDetailing);
			RepTabMan.RegCol(
				new ColNameHead("Status", resourceProvider, TableType.MainTable),
				new ColValue("CheckStatus", _checkStatusColumn));

			//Design data
			RepTabMan.RegCol(
				new ColNameHead("GradeCaption", resourceProvider, TableType.DesignData),
				new ColValue("BoltAssemblyName", _stringColumn));

			// The design data columns depend on the base plate contact type: with a gap, the
			// anchors get the stand-off tensile, shear and bending resistance headers cited from
			// steel clauses; otherwise only tension and shear resistances appear, with references
			// chosen by anchor type.
			if (TablesHelper.IsBasePlateContactTypeGap(anchorResults))
			{
				// In the gap case the tension resistance is cited from the AISC bolt tension
				// clause, while the shear and bending references match the design data of the
				// compression table.
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("&#981;P", "nt"), "StandOffAnchorTensileResistance", codeReferenceProvider.GetSteel(ReferenceSteel.AISC_Bolts_TensionStrengthTn), resourceProvider, TableType.DesignData),
					new ColValue("BoltTensionResistance", _forceColumn));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("&#981;V", "n"), "StandOffAnchorShearResistance", codeReferenceProvider.GetSteel(ReferenceSteel.AISC_Bolts_ShearBearingTearoutStrengthVn), resourceProvider, TableType.DesignData),
					new ColValue("BoltShearResistanceAnchor", _forceColumn));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("&#981;M", "n"), "StandOffAnchorBendingResistance", codeReferenceProvider.GetSteel(ReferenceSteel.Anchors_EponBlockMomentCapacityMn), resourceProvider, TableType.DesignData),
					new ColValue("MomentResistance", _momentColumn));
			}
			else
			{
				// Both value columns reuse BoltTensionResistance and BoltShearResistanceAnchor
				// from the gap branch, and only the headers and code references differ;
				// AnchorsHelper maps anchorType to each reference.
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("&#981;N", "sa"), "AISC_AnchorTensionResistance", AnchorsHelper.GetAmericanTensionResistanceCodeReference(codeReferenceProvider, anchorType), resourceProvider, TableType.DesignData),
					new ColValue("BoltTensionResistance", _forceColumn));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("&#981;V", "sa"), "AISC_AnchorShearResistance", AnchorsHelper.GetAmericanShearResistanceCodeReference(codeReferenceProvider, anchorType), resourceProvider, TableType.DesignData),
					new ColValue("BoltShearResistanceAnchor", _forceColumn));
			}
		}

		// The same inherited manager is returned whether the fatigue columns or the standard
		// columns were registered.
		return RepTabMan;
	}
}
