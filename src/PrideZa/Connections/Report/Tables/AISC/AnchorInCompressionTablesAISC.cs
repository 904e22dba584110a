/*
 * Builds the AISC report tables for anchors in compression by registering column definitions on
 * the report table manager inherited from the base class. The constructor stores the resource
 * provider, the code reference provider and the anchorage view factory, and it captures the
 * detailing setting. GetAnchorsInCompression first sets visible properties from the results. It
 * then registers a main table of forces, concrete shear resistances, utilizations, detailing and
 * status, followed by a design data table of grade, gap and steel resistances. Each column pairs a
 * header, whose caption key is given together with the resource provider, with a named value and a
 * column format taken from the base class.
 */
using System.Collections.Generic;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace PrideZa.Connections.Report.Tables.AISC;

/// <summary>
/// Tables AISC anchors in compression
/// </summary>
internal class AnchorInCompressionTablesAISC : TablesBase, ITableManagerProviderAnchorsInCompression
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
	/// Initializes a new instance of the <see cref="AnchorInCompressionTablesAISC"/> class.
	/// Anchors in compression AISC protocol tables
	/// </summary>
	/// <param name="analysisType">Analysis type</param>
	/// <param name="cultureInfo">Culture info to determine decimal separator</param>
	/// <param name="steelSettings">Steel settings</param>
	/// <param name="connectionChecksResourceProvider">Connection checks resource provider</param>
	/// <param name="codeReferenceProvider">Code reference provider</param>
	/// <param name="anchorageViewFactory">Component anchorage view factory</param>
	public AnchorInCompressionTablesAISC(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, IAnchorageViewFactory anchorageViewFactory)
		: base(analysisType, cultureInfo)
	{
		// The three collaborators are kept for GetAnchorsInCompression: the resource provider goes
		// with every header caption key, and the code reference provider supplies the clause
		// references attached to resistance headers.
		this.resourceProvider = connectionChecksResourceProvider;
		this.codeReferenceProvider = codeReferenceProvider;
		this.anchorageViewFactory = anchorageViewFactory;
		// The detailing flag is read once here from the US steel settings and copied into a
		// readonly field, so the table build uses the value that was current at construction.
		isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
	}

	/// <summary>
	/// Gets the anchors in compression.
	/// </summary>
	/// <param name="anchorResults">The anchor results</param>
	/// <returns>The table manager with all the tables</returns>
	public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
	{
		// The factory derives the shown properties from the whole result list, and the manager
		// receives them before any column is registered.
		var viewProperties = anchorageViewFactory.GetViewProperties(anchorResults);
		RepTabMan.SetVisibleProperties(viewProperties);

		//Main table
		RepTabMan.RegCol(
			new ColNameHead("Item", resourceProvider, TableType.MainTable),
			new ColValue("Name", _stringColumn));
		RepTabMan.RegCol(
			new ColNameHead("Loads", resourceProvider, TableType.MainTable),
			new ColValue("LoadCase", _stringColumn));
		// Each RegCol pairs a header with a value column: a ColValHead adds a symbol built from a
		// letter and a second part, here F and c, while a ColNameHead carries only a caption key.
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("F", "c"), "CISC_AnchorGapBoltCompressiveForce", resourceProvider, TableType.MainTable),
			new ColValue("BoltTensionForce", _forceColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("V"), "BoltShearForce", resourceProvider, TableType.MainTable),
			new ColValue("BoltShearForce", _forceColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("M"), "CISC_AnchorGapBendingMoment", resourceProvider, TableType.MainTable),
			new ColValue("BoltMomentForce", _momentColumn));
		// The two concrete resistance headers also carry a concrete code reference looked up by
		// enum, so the report can cite a clause next to the Vcbg and Vcp symbols.
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("V", "cbg"), "AISC_Anchors_Vcbg", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Vcbg), resourceProvider, TableType.MainTable),
			new ColValue("ConcreteShearBreakOutResistance", _forceColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("V", "cp"), "AISC_Anchors_Vcp", codeReferenceProvider.GetConcrete(ReferenceConcrete.AISC_Anchors_Vcp), resourceProvider, TableType.MainTable),
			new ColValue("ConcretePryOutfailureResistance", _forceColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", resourceProvider, TableType.MainTable),
			new ColValue("UnityCheckShearMax", _percentageColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", resourceProvider, TableType.MainTable),
			new ColValue("InteractionTensionShearSteel", _percentageColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", resourceProvider, TableType.MainTable),
			new ColValue("InteractionTensionShearConcrete", _percentageColumn));
		// RegBaseCol takes the detailing flag as a third argument, unlike RegCol, so this Yes/No
		// column depends on the setting captured in the constructor.
		RepTabMan.RegBaseCol(
			new ColNameHead("Detailing", resourceProvider, TableType.MainTable),
			new ColValue("IsDetailingStatusForReportOK", _boolYesNoColumn),
			isDetailing);
		// Status is the last column registered for the main table.
		RepTabMan.RegCol(
			new ColNameHead("Status", resourceProvider, TableType.MainTable),
			new ColValue("CheckStatus", _checkStatusColumn));

		//Design data
		RepTabMan.RegCol(
			new ColNameHead("GradeCaption", resourceProvider, TableType.DesignData),
			new ColValue("BoltAssemblyName", _stringColumn));
		// From here the columns target TableType.DesignData, giving the assembly grade, the
		// stand-off gap length and three steel resistances with their steel code references.
		RepTabMan.RegCol(
			new ColNameHead("GapCaption", resourceProvider, TableType.DesignData),
			new ColValue("StandOffGap", _lengthColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("&#981;P", "nc"), "StandOffAnchorCompressiveResistance", codeReferenceProvider.GetSteel(ReferenceSteel.AISC_Anchors_ConcreteEffectiveYieldStrengthNc), resourceProvider, TableType.DesignData),
			new ColValue("CompressionResistance", _forceColumn));
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("&#981;V", "n"), "StandOffAnchorShearResistance", codeReferenceProvider.GetSteel(ReferenceSteel.AISC_Bolts_ShearBearingTearoutStrengthVn), resourceProvider, TableType.DesignData),
			new ColValue("BoltShearResistanceAnchor", _forceColumn));
		// The bending resistance header uses the same ReferenceSteel value as the gap branch of
		// the anchor tables, so both tables cite the same clause for this moment resistance.
		RepTabMan.RegCol(
			new ColValHead(new HeaderSymbol("&#981;M", "n"), "StandOffAnchorBendingResistance", codeReferenceProvider.GetSteel(ReferenceSteel.Anchors_EponBlockMomentCapacityMn), resourceProvider, TableType.DesignData),
			new ColValue("MomentResistance", _momentColumn));

		// The returned manager is the inherited RepTabMan, holding every registration made above
		// for both table types.
		return RepTabMan;
	}
}
