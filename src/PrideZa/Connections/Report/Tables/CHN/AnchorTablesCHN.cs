/*
 * Builds the report column layout for anchors, choosing between a fatigue layout delegated to
 * FatigueTablesHelper and a full layout registered here on the manager inherited from TablesBase.
 * The null guard on the code-reference manager runs first on both paths; the fatigue check then
 * returns early, before the results are inspected. Otherwise column visibility is derived from the
 * results, and a single base-plate contact query decides where the steel shear resistance column
 * goes. Columns are registered in a fixed order: identifiers, forces, concrete resistances,
 * utilizations and status in the main table, then grade and steel resistances in the design-data
 * table.
 */
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace PrideZa.Connections.Report.Tables.CHN
{
    internal class AnchorTablesCHN : TablesBase, ITableManagerProviderAnchors
    {
        /// <summary>
        /// Supplies the localized captions for every header, including the fatigue columns the
        /// helper registers.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Passed only to headers that cite a code clause; checked for null at the start of
        /// GetAnchors, not here.
        /// </summary>
        private readonly ResourceManager codeReferenceManager;
        /// <summary>
        /// Used only on the non-fatigue path to derive visible properties from the results.
        /// </summary>
        private readonly IAnchorageViewFactory anchorageViewFactory;

        public AnchorTablesCHN(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, System.Resources.ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceManager = codeReferenceManager;
            this.anchorageViewFactory = anchorageViewFactory;
        }

        public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
        {
            // Because this guard precedes the fatigue branch, the fatigue layout also needs a
            // non-null resource manager even though that path never uses it.
            if (codeReferenceManager == null) throw new ArgumentNullException(nameof(codeReferenceManager));

            // The fatigue branch ignores anchorResults entirely and sets no visible properties, so
            // only the helper's registrations reach the returned manager.
            if (IsAnalysisTypeFAT)
            {
                FatigueTablesHelper.RegisterTableColumnsForFatigueBoltsOrAnchors(RepTabMan, connectionChecksResourceProvider);
                return RepTabMan;
            }

            // Set before any registration and only on the non-fatigue path; the columns below are
            // registered regardless of what the factory returns.
            RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));

            RepTabMan.RegCol(
                col: new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("Name", scc)
                );
            RepTabMan.RegCol(
                col: new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("LoadCase", scc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("N", "sd"), "BoltTensionForce", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("BoltTensionForce", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "sd"), "BoltShearForce", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("BoltShearForce", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("M", "sd"), "BendingMoment", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("BoltMomentForce", mc)
                );

            // Computed once and tested twice, so exactly one steel shear resistance column is
            // registered. With mortar contact it is the main-table column citing
            // Anchor_Shear_LeverArm and reading BoltShearResistanceAnchorLeverArm; otherwise it is
            // the design-data column citing Anchor_Shear and reading BoltShearResistanceAnchor.
            bool isContactTypeMortar = TablesHelper.IsBasePlateContactTypeMortar(anchorResults);
            if (isContactTypeMortar)
            {
                // Registered between the bending moment and the cone breakout columns, so in the
                // mortar case it sits within the main-table sequence, ahead of the concrete
                // resistances.
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear_LeverArm", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                    val: new ColValue("BoltShearResistanceAnchorLeverArm", fc)
                    );
            }

            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("N", "Rd,c"), "EN_Anchors_Nrdc", codeReferenceManager, "Anchor_TensionBreakout", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("ConeBreakoutResistance", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", codeReferenceManager, "Anchor_ShearBreakout", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("ConcreteShearBreakOutResistance", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "Rd,cp"), "EN_Anchors_Vrdcp", codeReferenceManager, "Anchor_Pryout", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("ConcretePryOutfailureResistance", fc)
                );

            // Five utilizations follow, covering tension, shear, combined tension-shear, and the
            // steel and concrete interactions; each reads its own result property.
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("UnityCheckTensionMax", chc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("UnityCheckShearMax", chc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearUTTS", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("InteractionTensionShear", chc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("InteractionTensionShearSteel", chc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("InteractionTensionShearConcrete", chc)
                );

            // Status closes the main-table group; everything registered after it is tagged
            // DesignData.
            RepTabMan.RegCol(
                col: new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("CheckStatus", csc)
                );

            // The design-data section holds the grade, steel tension resistance, the conditional
            // plain shear resistance and the moment resistance.
            RepTabMan.RegCol(
                col: new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
                val: new ColValue("BoltAssemblyName", scc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("N", "Rd,s"), "EN_AnchorTensionResistance", codeReferenceManager, "Anchor_Tension", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                val: new ColValue("BoltTensionResistance", fc)
                );
            // Worked case: with mortar contact this block is skipped and the design data holds
            // three columns (grade, tension, moment); without mortar it holds four.
            if (!isContactTypeMortar)
            {
                RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("BoltShearResistanceAnchor", fc)
                    );
            }
            // Cites the Anchor_Shear reference key, the same key as the plain shear resistance
            // column, and is registered on both contact types.
            RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("M", "Rd,s"), "EN_StandOffAnchorBendingResistance", codeReferenceManager, "Anchor_Shear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("MomentResistance", mc)
                    );
            
            // Returns the manager instance owned by the base class, the same object the fatigue
            // branch returns.
            return RepTabMan;
        }
    }
}
