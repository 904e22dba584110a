/*
 * Builds the report table for anchors in compression under EN settings. It registers columns on
 * the inherited table manager in two groups: a main table of forces, resistances, utilizations,
 * detailing and status, and a design-data table of grade, gap and stand-off resistances. Before
 * any column is registered, the anchorage view factory derives the visible properties from the
 * anchor results and these are set on the manager. Some headers carry a code reference taken from
 * the code reference provider: concrete references for the breakout and pry-out resistances, and
 * steel references for the stand-off resistances.
 */
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Settings;
using PrideZa.ConnectionBasicTypes;
using System.Globalization;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Tables.EN
{
    /// <summary>
    /// Table for anchors in compression
    /// </summary>
    internal class AnchorInCompressionTablesEN : TablesBase, ITableManagerProviderAnchorsInCompression
    {
        /// <summary>
        /// Resource provider used to resolve every caption key in the headers below.
        /// </summary>
        private readonly IConnectionChecksResourceProvider im;
        private readonly ICodeReferenceProvider _codeReferenceProvider;
        /// <summary>
        /// Source of the visible-property set, which is the only use of the anchor results in this
        /// class.
        /// </summary>
        private readonly IAnchorageViewFactory _anchorageViewFactory;
        private readonly bool isDetailing;

        public AnchorInCompressionTablesEN(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo,
            SteelEN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            im = connectionChecksResourceProvider;
            _codeReferenceProvider = codeReferenceProvider;
            _anchorageViewFactory = anchorageViewFactory;
            // Read once at construction. A null link in this settings chain throws
            // NullReferenceException.
            isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
        {
            // The factory sees the whole result list, so the visible properties reflect every
            // anchor passed in rather than each row separately.
            RepTabMan.SetVisibleProperties(_anchorageViewFactory
                .GetViewProperties(anchorResults));

            // Values are named by string literals here, not by nameof, so the compiler does not
            // check them against any type. They must exactly match the member names the manager
            // reads.
            RepTabMan.RegCol(new ColNameHead("Item", im, TableType.MainTable), new ColValue("Name", scc));
            RepTabMan.RegCol(new ColNameHead("Loads", im, TableType.MainTable), new ColValue("LoadCase", scc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "c"), "AUS_StandOffAnchorCompressiveForce", im, TableType.MainTable),
                new ColValue("BoltTensionForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Ed"), "BoltShearForce", im, TableType.MainTable),
                new ColValue("BoltShearForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Ed"), "BendingMoment", im, TableType.MainTable),
                new ColValue("BoltMomentForce", mc));
            // The concrete code reference is passed as an extra header argument, between the
            // caption key and the resource provider.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", _codeReferenceProvider.GetConcrete(ReferenceConcrete.Anchors_Vrdc), im, TableType.MainTable),
                new ColValue("ConcreteShearBreakOutResistance", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,cp"), "EN_Anchors_Vrdcp", _codeReferenceProvider.GetConcrete(ReferenceConcrete.Anchors_Vrdcp), im, TableType.MainTable),
                new ColValue("ConcretePryOutfailureResistance", fc));
            // Two utilizations are reported: the maximum shear check and the steel tension-shear
            // interaction.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut","s"), "UtilizationShear", im, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteelEN", im, TableType.MainTable),
                new ColValue("InteractionTensionShearSteel", chc));
            // RegBaseCol receives the detailing flag, so the presence of this column follows the
            // steel settings and not the data.
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", im, TableType.MainTable), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
            RepTabMan.RegCol(new ColNameHead("Status", im, TableType.MainTable), new ColValue("CheckStatus", csc));

            // From here the columns go to TableType.DesignData, forming a second table with
            // per-assembly properties rather than per-load results.
            RepTabMan.RegCol(new ColNameHead("GradeCaption", im, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
            RepTabMan.RegCol(new ColNameHead("GapCaption", im, TableType.DesignData), new ColValue("StandOffGap", plc));
            // The three stand-off resistances take their references from the steel provider,
            // unlike the concrete references in the main table.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "c,Rd"), "EN_StandOffAnchorCompressionResistance", _codeReferenceProvider.GetSteel(ReferenceSteel.StandOffAnchorCompression), im, TableType.DesignData),
                new ColValue("CompressionResistance", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "pl,Rd"), "EN_StandOffAnchorShearResistance", _codeReferenceProvider.GetSteel(ReferenceSteel.StandOffAnchorShear), im, TableType.DesignData),
                new ColValue("BoltShearResistanceAnchor", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "pl,Rd"), "EN_StandOffAnchorBendingResistance", _codeReferenceProvider.GetSteel(ReferenceSteel.StandOffAnchorBending), im, TableType.DesignData),
                new ColValue("MomentResistance", mc));

            // Returns the same inherited manager, now holding both tables' column definitions.
            return RepTabMan;
        }
    }
}
