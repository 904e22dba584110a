/*
 * Builds the report table layout for IS anchors loaded in compression by registering header and
 * value column pairs on the inherited table manager. Each pair joins a header (a plain caption, or
 * a symbol with subscript plus a resource key and sometimes a clause reference) to a value column
 * that names a result property and its formatter. Captions come from the checks resource provider.
 * Clause references come either from static IS constants or, for two design-data resistances, from
 * the injected resource manager by key. Visible properties are set from the anchorage view factory
 * before any column is added, and columns go to either the main table or the design-data table.
 */
using CodeReferences = PrideZa.SteelCommon.Translations.CodeReferences;
namespace PrideZa.Connections.Report.Tables.IS
{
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
    /// Class for helping processing data for use in anchors table in compression.
    /// </summary>
    internal class AnchorInCompressionTablesIS : TablesBase, ITableManagerProviderAnchorsInCompression
    {
        /// <summary>
        /// Supplies the caption text for every header built here; it is handed to each header
        /// object rather than read by this class.
        /// </summary>
        private readonly IConnectionChecksResourceProvider checksResources;

        /// <summary>
        /// Resource manager that the design-data resistance headers query by string key, such as
        /// "Anchor_Shear". It may be null after construction; that is only detected when the table
        /// is requested.
        /// </summary>
        private readonly ResourceManager codeReferences;

        /// <summary>
        /// Turns the anchor result list into the visible-property set given to the table manager.
        /// </summary>
        private readonly IAnchorageViewFactory viewFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorInCompressionTablesIS" /> class.
        /// </summary>
        /// <param name="analysisType">The analysis type.</param>
        /// <param name="cultureInfo">The culture information.</param>
        /// <param name="connectionChecksResourceProvider">The resource provider.</param>
        /// <param name="codeReferenceManager">The resource manager for IS code.</param>
        /// <param name="anchorageViewFactory">The anchorage view factory.</param>
        public AnchorInCompressionTablesIS(AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager, IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            // No argument is checked here; a null code-reference manager is reported later by
            // GetAnchorsInCompression, under this constructor parameter's name.
            checksResources = connectionChecksResourceProvider;
            codeReferences = codeReferenceManager;
            viewFactory = anchorageViewFactory;
        }

        /// <summary>
        /// Gets anchor in compression table manager.
        /// </summary>
        /// <param name="anchorInCompressionResults">List of anchor results.</param>
        /// <returns>Tables manager.</returns>
        public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorInCompressionResults)
        {
            // Throws before the manager is touched, so this call adds no columns when the resource
            // manager is missing. The exception names the constructor parameter because that is
            // where the value came from.
            if (codeReferences == null) throw new ArgumentNullException("codeReferenceManager");
            // The result list is consulted only here. Every column below is registered whatever
            // the list contains.
            RepTabMan.SetVisibleProperties(viewFactory.GetViewProperties(anchorInCompressionResults));
            RepTabMan.RegCol(new ColNameHead("Item", checksResources, TableType.MainTable), new ColValue("Name", scc));
            RepTabMan.RegCol(new ColNameHead("Loads", checksResources, TableType.MainTable), new ColValue("LoadCase", scc));
            // A header symbol is a main letter plus a subscript; an empty subscript gives a bare
            // symbol, here P.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("P", string.Empty), "BoltCompressionForce", checksResources, TableType.MainTable), new ColValue("BoltTensionForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Ld"), "BoltShearForce", checksResources, TableType.MainTable), new ColValue("BoltShearForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Ld"), "BendingMoment", checksResources, TableType.MainTable), new ColValue("BoltMomentForce", mc));
            // This breakout clause is a static IS constant, unlike the two steel resistances at
            // the end, which are resolved through the resource manager.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,c"), "EN_Anchors_Vrdc", CodeReferences.IS.Anchor_ShearBreakout, checksResources, TableType.MainTable), new ColValue("ConcreteShearBreakOutResistance", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", checksResources, TableType.MainTable), new ColValue("UnityCheckShearMax", chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteelEN", checksResources, TableType.MainTable), new ColValue("InteractionTensionShearSteel", chc));
            RepTabMan.RegCol(new ColNameHead("Status", checksResources, TableType.MainTable), new ColValue("CheckStatus", csc));
            // From here on the columns go to the design-data table instead of the main table.
            RepTabMan.RegCol(new ColNameHead("GradeCaption", checksResources, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
            // The stand-off compression resistance cites a static clause constant, so it does not
            // depend on the resource manager.
            RepTabMan.RegCol(
                new ColValHead(new HeaderSymbol("P", "d"), "EN_StandOffAnchorCompressionResistance", CodeReferences.IS.StandOffCompression, checksResources, TableType.DesignData),
                new ColValue("CompressionResistance", fc));
            // This header and the next resolve their clause text through the resource manager by
            // key, with no format arguments. They are the only reason for the null check above.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "Rd,s"), "EN_AnchorShearResistance", codeReferences, "Anchor_Shear", Array.Empty<string>(), checksResources, TableType.DesignData), new ColValue("BoltShearResistanceAnchor", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Rd,s"), "EN_StandOffAnchorBendingResistance", codeReferences, "Anchor_Shear_LeverArm", Array.Empty<string>(), checksResources, TableType.DesignData), new ColValue("MomentResistance", mc));
            // Returns the inherited manager with the columns added.
            return RepTabMan;
        }
    }
}
