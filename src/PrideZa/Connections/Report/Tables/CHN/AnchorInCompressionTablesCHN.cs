/*
 * Builds the report column layout for anchors whose checks run in compression, registering
 * header-and-value column pairs on the manager inherited from TablesBase and returning that
 * manager. The single method first guards the code-reference resource manager, then derives column
 * visibility from the supplied results, then registers columns in a fixed sequence. Item and load
 * identifiers, design forces, concrete resistances, utilizations and status are tagged for the
 * main table; grade and steel resistances follow, tagged for the design-data table. The
 * constructor only stores its dependencies, so a missing resource manager is reported when the
 * table is requested, not when the object is built.
 */
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System;
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace PrideZa.Connections.Report.Tables.CHN
{
    internal class AnchorInCompressionTablesCHN : TablesBase, ITableManagerProviderAnchorsInCompression
    {
        /// <summary>
        /// Supplies the localized captions for every header registered below, including those that
        /// also cite a code reference.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Passed only to headers that take a code-reference key such as Anchor_ShearBreakout; it
        /// is checked for null on each call to GetAnchorsInCompression rather than in the
        /// constructor.
        /// </summary>
        private readonly ResourceManager codeReferenceManager;
        /// <summary>
        /// Turns the result list into the set of visible properties that is applied before any
        /// column is registered.
        /// </summary>
        private readonly IAnchorageViewFactory anchorageViewFactory;

        public AnchorInCompressionTablesCHN(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, System.Resources.ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceManager = codeReferenceManager;
            this.anchorageViewFactory = anchorageViewFactory;
        }

        public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorInCompressionResults)
        {
            // The guard runs before the manager is touched, so a null resource manager leaves
            // RepTabMan without new visibility settings or columns; a null view factory is not
            // checked and instead throws a NullReferenceException on the next line.
            if (codeReferenceManager == null) throw new ArgumentNullException(nameof(codeReferenceManager));

            // Visibility comes from this call's results and is set before registration; the
            // columns below are registered unconditionally, whatever GetViewProperties returns.
            RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorInCompressionResults));

            RepTabMan.RegCol(
                col: new ColNameHead("Item", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("Name", scc)
                );
            RepTabMan.RegCol(
                col: new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("LoadCase", scc)
                );
            // The header symbol N c,sd and caption key describe a compression force, while the
            // value is read from the BoltTensionForce property of each result.
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("N", "c,sd"), "BoltCompressionForce", connectionChecksResourceProvider, TableType.MainTable),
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
            // The two concrete resistances cite clauses through the code-reference manager with
            // the keys Anchor_ShearBreakout and Anchor_Pryout, and pass an empty argument array,
            // as every code-referenced header in this file does.
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", codeReferenceManager, "Anchor_ShearBreakout", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("ConcreteShearBreakOutResistance", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "Rd,cp"), "EN_Anchors_Vrdcp", codeReferenceManager, "Anchor_Pryout", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("ConcretePryOutfailureResistance", fc)
                );
            
            // Only shear utilization and the steel tension-shear interaction are registered;
            // unlike the anchor table in the next file, there are no tension, combined or concrete
            // interaction utilizations.
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("UnityCheckShearMax", chc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteelEN", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("InteractionTensionShearSteel", chc)
                );

            RepTabMan.RegCol(
                col: new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable),
                val: new ColValue("CheckStatus", csc)
                );

            // From here on columns are tagged DesignData, separating the grade and steel
            // resistances from the forces and utilizations above.
            RepTabMan.RegCol(
                col: new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData),
                val: new ColValue("BoltAssemblyName", scc)
                );

            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("N", "c,Rd,s"), "EN_StandOffAnchorCompressionResistance", codeReferenceManager, "StandOffCompression", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                val: new ColValue("CompressionResistance", fc)
                );
            RepTabMan.RegCol(
                col: new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferenceManager, "Anchor_Shear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                val: new ColValue("BoltShearResistanceAnchor", fc)
                );
            // The moment resistance header reuses the Anchor_Shear reference key, the same key as
            // the steel shear resistance just above.
            RepTabMan.RegCol(
                    col: new ColValHead(new HeaderSymbol("M", "Rd,s"), "EN_StandOffAnchorBendingResistance", codeReferenceManager, "Anchor_Shear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData),
                    val: new ColValue("MomentResistance", mc)
                    );

            // The returned object is the same manager instance held by the base class, so calling
            // this method again on one instance repeats every registration against it.
            return RepTabMan;
        }
    }
}
