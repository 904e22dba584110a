/*
 * Builds the column layout of the anchor check report table for the Canadian code settings,
 * recording each column on the inherited RepTabMan and returning it. The constructor keeps the
 * caption and code-reference providers, the anchorage view factory and a detailing flag read from
 * the steel settings. In fatigue analysis, GetAnchors hands all column setup to the shared fatigue
 * helper. Otherwise it first sets the visible properties from the anchor results, then registers
 * main-table columns in display order and finishes with design-data columns. Each column pairs a
 * header (caption key, optional symbol with subscript, optional clause reference) with a ColValue
 * made of a key string and one of the inherited formatters.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime;
using System.Security.AccessControl;
using ConModeler.ConnectionPlugIn;
using SyneLin.OpenModel.Connection;
using PrideZa.Common;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.SteelCommon.Translations;

namespace PrideZa.Connections.Report.Tables.CAN
{
    /// <summary>
    /// Anchor table provider for the Canadian settings; column formatters and the fatigue flag come
    /// from TablesBase.
    /// </summary>
    internal class AnchorTablesCAN : TablesBase, ITableManagerProviderAnchors
    {
        /// <summary>
        /// Resolves the caption key of every header registered here, in both the fatigue and
        /// non-fatigue branches.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Supplies the concrete and steel clause references shown on the resistance and
        /// interaction headers.
        /// </summary>
        private readonly ICodeReferenceProvider codeReferenceProvider;
        /// <summary>
        /// Used only outside fatigue analysis, to derive the visible property set from the anchor
        /// results passed to GetAnchors.
        /// </summary>
        private readonly IAnchorageViewFactory anchorageViewFactory;

        /// <summary>
        /// A bool copied once in the constructor, so later edits to the steel settings do not reach
        /// an existing instance.
        /// </summary>
        private readonly bool isDetailing;

        /// <summary>
        /// steelSettings is not stored and is read only for the detailing flag. The whole chain
        /// down to AnalysisGeneral must be non-null, or construction throws a
        /// NullReferenceException.
        /// </summary>
        public AnchorTablesCAN(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCAN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceProvider = codeReferenceProvider;
            this.anchorageViewFactory = anchorageViewFactory;
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        /// <summary>
        /// Fatigue analysis ignores anchorResults because the helper registers its own columns. In
        /// other analysis types the results decide which properties are visible. The same RepTabMan
        /// that received the columns is returned.
        /// </summary>
        public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
        {
            // The fatigue layout is shared with bolts through FatigueTablesHelper, so none of the
            // columns below appear for fatigue.
            if (this.IsAnalysisTypeFAT)
            {
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(this.RepTabMan, connectionChecksResourceProvider);
            }
            else
            {
                // The visible property set depends on the data passed in, so two calls with
                // different results can show different columns.
                RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));

                // Text columns use the string formatter scc. Item and Loads come first so that
                // each row is identified before its values.
                RepTabMan.RegCol(
                    new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("Name", this.scc));

                RepTabMan.RegCol(
                    new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("LoadCase", this.scc));
                // Acting forces N_f and V_f use the force formatter fc, while the moment M_f below
                // uses the moment formatter mc.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("N", "f"), "CISC_BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("BoltTensionForce", this.fc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("V", "f"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("BoltShearForce", this.fc));

                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("M", "f"), "CISC_AnchorGapBendingMoment", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("BoltMomentForce", this.mc));
                // Each concrete failure resistance header carries its own Canadian concrete clause
                // reference, taken from codeReferenceProvider.GetConcrete.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("N", "cbr"), "CISC_AnchorTensionBreakoutRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorTensionBreakout), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("ConeBreakoutResistance", this.fc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("N", "cpr"), "CISC_AnchorPulloutRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorPullout), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("ConcretePullOutResistance", this.fc));

                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("N", "sbr"), "CISC_AnchorSidefaceBlowoutRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorSidefaceBlowout), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("ConcreteEdgeFailureResistance", this.fc));

                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("V", "cbr"), "CISC_AnchorShearBreakoutRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorShearBreakout), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("ConcreteShearBreakOutResistance", this.fc));

                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("V", "cpr"), "CISC_AnchorPryoutRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorPryout), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("ConcretePryOutfailureResistance", this.fc));

                // The moment resistance is the only column in this table that cites a steel
                // clause, and it uses mc to match M_f.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("M", "r"), "CISC_AnchorGapMomentResistance", codeReferenceProvider.GetSteel(ReferenceSteel.CAN_6_1_2_2), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("MomentResistance", this.mc));

                // The header symbol is built from nameof(Utilization.Ut), so it reads "Ut" with
                // subscripts t, s, ts, ts,s and ts,c. All utilization columns use the check
                // formatter chc.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("UnityCheckTensionMax", this.chc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("UnityCheckShearMax", this.chc));
                // Only the combined tension and shear interaction carries a clause reference; the
                // steel-only and concrete-only splits that follow do not.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "ts"), "CISC_UtilizationTensShear", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorTensionShearConcrete), connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("InteractionTensionShear", this.chc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("InteractionTensionShearSteel", this.chc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol(nameof(Utilization.Ut), "ts,c"), "UtilizationTensShearConcrete", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("InteractionTensionShearConcrete", this.chc));
                // The Detailing column goes through RegBaseCol with the stored flag and the yes/no
                // formatter bYNc, unlike the plain RegCol used for the other columns.
                RepTabMan.RegBaseCol(
                    new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("IsDetailingStatusForReportOK", this.bYNc), this.isDetailing);

                // Status is the last main-table column; the columns after it go to the design data
                // table.
                RepTabMan.RegCol(
                    new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                    new ColValue("CheckStatus", this.csc));

                //Design data
                RepTabMan.RegCol(
                    new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltAssemblyName", this.scc));
                // The steel anchor resistances N_sar and V_sar appear only under DesignData, next
                // to the grade caption, and not in the main table.
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("N", "sar"), "CISC_AnchorTensionRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorTension), connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltTensionResistance", this.fc));
                RepTabMan.RegCol(
                    new ColValHead(new HeaderSymbol("V", "sar"), "CISC_AnchorShearRes", codeReferenceProvider.GetConcrete(ReferenceConcrete.CAN_AnchorShear), connectionChecksResourceProvider, TableType.DesignData),
                    new ColValue("BoltShearResistanceAnchor", this.fc));

            }

            // The same manager is returned on both paths. Only its registered columns differ
            // between fatigue and other analyses.
            return this.RepTabMan;
        }
    }
}
