/*
 * Builds the EN report table layout for anchor check results by registering header and value
 * column pairs on the inherited table manager and then returning it. The constructor stores the
 * resource, code-reference and view providers, and it also reads the detailing flag from the steel
 * settings. GetAnchors then chooses the columns. Fatigue analyses get a layout from a shared
 * helper. Other analyses get main-table columns for forces, concrete resistances, utilizations and
 * status. They also get design-data columns, and which ones depends on the base plate contact type
 * and on the first result's anchor type.
 */
using System.Globalization;
using System.Linq;
using SyneLin.Connections.Data;
using PrideZa.Connections.PresentationLogic.CheckTables.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables.EN;

/// <summary>
/// RepTabMan, which this class fills, and the IsAnalysisTypeFAT test both come from TablesBase.
/// </summary>
internal class AnchorTablesEN : TablesBase, ITableManagerProviderAnchors
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
	private readonly ICodeReferenceProvider codeReferenceProvider;
	private readonly IAnchorageViewFactory anchorageViewFactory;

    private readonly bool isDetailing;

    public AnchorTablesEN(
		ConnectionHeaderData.AnalysisCheckType analysisType,
		CultureInfo cultureInfo,
        SteelEN steelSettings,
        IConnectionChecksResourceProvider connectionChecksResourceProvider,
		ICodeReferenceProvider codeReferenceProvider,
		IAnchorageViewFactory anchorageViewFactory)
		: base(analysisType, cultureInfo)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.codeReferenceProvider = codeReferenceProvider;
		this.anchorageViewFactory = anchorageViewFactory;

        // The setting is copied into a bool here, so later changes to steelSettings have no effect
        // on this instance.
        isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
    }

	/// <summary>
	/// For fatigue analyses, anchorResults is never read. Otherwise the list must not be empty,
	/// because First throws on an empty list. Also, the anchor-type-dependent symbols and code
	/// references follow only the first result's anchor type, even if later results differ.
	/// </summary>
	public ReportTableManager GetAnchors(System.Collections.Generic.IList<BoltCheckResData> anchorResults)
	{
		if (IsAnalysisTypeFAT)
		{
			// The fatigue layout is the one shared with bolts, so none of the EN anchor columns
			// below are registered in this case.
			FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
		}
		else
		{
			AnchorType anchorType = anchorResults.First().AnchorType;
			// The view factory looks at all results to decide which properties are visible, and
			// this happens before any column is registered.
			RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));

            // Common
            RepTabMan.RegCol(
                new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("Name", scc));
			RepTabMan.RegCol(
				new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("LoadCase", scc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("N", "Ed"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("BoltTensionForce", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("V", "Ed"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("BoltShearForce", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("M", "Ed"), "BendingMoment", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("BoltMomentForce", mc));
			// Each concrete resistance header gets an EN 1992-4 clause reference from
			// codeReferenceProvider, while the force columns above have none.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("N", "Rd,c"), "EN_Anchors_Nrdc", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_7_2), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("ConeBreakoutResistance", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("N", "Rd,p"), "EN_Anchors_Nrdp", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_6_2), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("ConcretePullOutResistance", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("N", "Rd,cb"), "EN_Anchors_Nrdcb", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_6_3), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("ConcreteEdgeFailureResistance", fc));
			// With mortar contact, the steel shear resistance that uses the anchor lever arm goes
			// into the main table. The design-data shear column further down is then skipped, so
			// the shear resistance appears only once.
			if (TablesHelper.IsBasePlateContactTypeMortar(anchorResults))
			{
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_7_3_3), connectionChecksResourceProvider, TableType.MainTable),
					new ColValue("BoltShearResistanceAnchorLeverArm", fc));
			}
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_7_3_4), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("ConcreteShearBreakOutResistance", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("V", "Rd,cp"), "EN_Anchors_Vrdcp", codeReferenceProvider.GetConcrete(ReferenceConcrete.EN1992_4_6_6), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("ConcretePryOutfailureResistance", fc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("UnityCheckTensionMax", chc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("UnityCheckShearMax", chc));
			// The combined interaction header is the only utilization header that gets a code
			// reference, and that reference depends on the anchor type. The steel and concrete
			// interaction headers below have none.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", AnchorsHelper.GetEuropeanUtilizationTensionShearCodeReference(codeReferenceProvider,anchorType), connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShear", chc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShearSteel", chc));
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", connectionChecksResourceProvider, TableType.MainTable),
				new ColValue("InteractionTensionShearConcrete", chc));

            // Unlike the other columns, this one is registered through RegBaseCol, together with
            // the detailing flag read in the constructor.
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);

            RepTabMan.RegCol(
                new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                new ColValue("CheckStatus", csc));

            //Design data
            RepTabMan.RegCol(
				new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
				new ColValue("BoltAssemblyName", scc));
			// Gap contact swaps the anchor resistances for stand-off steel resistances with EN
			// 1993-1-8 lever-arm references: tension, plastic shear and plastic bending. No
			// anchor-type-dependent design column is added in this case.
			if (TablesHelper.IsBasePlateContactTypeGap(anchorResults))
			{
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("F", "t,Rd"), "EN_StandOffAnchorTensileResistance", codeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_lever_arm_tension), connectionChecksResourceProvider, TableType.DesignData),
					new ColValue("BoltTensionResistance", fc));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("V", "pl,Rd"), "EN_StandOffAnchorShearResistance", codeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_lever_arm_shear), connectionChecksResourceProvider, TableType.DesignData),
					new ColValue("BoltShearResistanceAnchor", fc));
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol("M", "pl,Rd"), "EN_StandOffAnchorBendingResistance", codeReferenceProvider.GetSteel(ReferenceSteel.EN1993_1_8_lever_arm_bending), connectionChecksResourceProvider, TableType.DesignData),
					new ColValue("MomentResistance", mc));
			}
			else
			{
				// The symbol depends on the anchor type. A new HeaderSymbol is then built from its
				// Symbol and Subscript parts for the header.
				HeaderSymbol europeanTensionResistance = AnchorsHelper.GetEuropeanTensionResistanceSymbol(anchorType);
				RepTabMan.RegCol(
					new ColValHead(new HeaderSymbol(europeanTensionResistance.Symbol, europeanTensionResistance.Subscript), "EN_AnchorTensionResistance", AnchorsHelper.GetEuropeanTensionResistanceCodeReference(codeReferenceProvider, anchorType), connectionChecksResourceProvider, TableType.DesignData),
					new ColValue("BoltTensionResistance", fc));
				// This is the counterpart of the mortar check above. Without mortar, the
				// anchor-type-dependent shear resistance is listed here in design data instead of
				// in the main table.
				if (!TablesHelper.IsBasePlateContactTypeMortar(anchorResults))
				{
					HeaderSymbol europeanShearResistance = AnchorsHelper.GetEuropeanShearResistanceSymbol(anchorType);
					RepTabMan.RegCol(
						new ColValHead(new HeaderSymbol(europeanShearResistance.Symbol, europeanShearResistance.Subscript), "EN_AnchorShearResistance", AnchorsHelper.GetEuropeanShearResistanceCodeReference(codeReferenceProvider, anchorType), connectionChecksResourceProvider, TableType.DesignData),
						new ColValue("BoltShearResistanceAnchor", fc));
				}
			}

		}
		return RepTabMan;
	}
}
