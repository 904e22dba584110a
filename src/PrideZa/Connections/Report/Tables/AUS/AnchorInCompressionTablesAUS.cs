/*
 * Builds the report column layout for anchors loaded in compression under the Australian steel
 * settings. The constructor stores the resource sources and the anchorage view factory, and reads
 * the detailing flag once from the steel settings. GetAnchorsInCompression first sets the visible
 * properties from the given anchor results. It then registers the columns on the inherited
 * RepTabMan and returns that manager. Columns registered without a table type come first; the
 * grade, gap and stand-off resistance columns that follow are tagged TableType.DesignData.
 */
using AnchorsCalculationTypes = PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace PrideZa.Connections.Report.Tables.AUS
{
    /// <summary>
    /// Table manager for anchorInCompression for Aus
    /// </summary>
    internal class AnchorInCompressionTablesAUS : TablesBase, ITableManagerProviderAnchorsInCompression
    {
        #region Private fields

        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private ResourceManager codeReferenceManager;
        private AnchorsCalculationTypes.IAnchorageViewFactory anchorageViewFactory;
        /// <summary>
        /// This is a copy of the Detailing setting taken in the constructor, so later changes to
        /// the steel settings object are not seen by this instance.
        /// </summary>
        private readonly bool isDetailing;

        #endregion Private fields

        #region Ctor

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="analysisType"></param>
        /// <param name="cultureInfo"></param>
        /// <param name="steelSettings"></param>
        /// <param name="connectionChecksResourceProvider"></param>
        /// <param name="codeReferenceManager"></param>
        /// <param name="anchorageViewFactory"></param>
        public AnchorInCompressionTablesAUS(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelAUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager, AnchorsCalculationTypes.IAnchorageViewFactory anchorageViewFactory)
            : base(analysisType, cultureInfo)
        {
            // None of these arguments is null-checked here. A null codeReferenceManager is
            // rejected only when GetAnchorsInCompression runs, and a null anchorageViewFactory
            // fails there with a NullReferenceException at the visibility step.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceManager = codeReferenceManager;
            this.anchorageViewFactory = anchorageViewFactory;
            // Every link in this property chain must be non-null, otherwise construction throws a
            // NullReferenceException.
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// create anchorsInCompression report tables
        /// </summary>
        /// <param name="anchorResults"></param>
        /// <returns></returns>
        public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
        {
            // The check runs before the visibility step and before any column is registered, so a
            // missing manager leaves RepTabMan untouched by this call.
            if (this.codeReferenceManager == null) throw new ArgumentNullException("codeReferenceManager");
            // This is the only use of anchorResults in the method: the factory turns the list into
            // the visible-property set before the columns are registered.
            RepTabMan.SetVisibleProperties(this.anchorageViewFactory.GetViewProperties(anchorResults));

            // The first ColValue argument is a plain string naming a result member, such as Name
            // or LoadCase, so renaming members elsewhere does not update these strings.
            RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
            RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));

            // These are load-effect columns headed N*, V* and M*; each caption is looked up by key
            // through connectionChecksResourceProvider.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N*"), "AUS_StandOffAnchorCompressiveForce", connectionChecksResourceProvider), new ColValue("BoltTensionForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*"), "BoltShearForce", connectionChecksResourceProvider), new ColValue("BoltShearForce", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M*"), "AUS_StandOffAnchorMoment", connectionChecksResourceProvider), new ColValue("BoltMomentForce", mc));

            // The concrete breakout and pry-out columns use the overload that also takes
            // codeReferenceManager, a reference key and an empty argument array; this is why the
            // method insists on a non-null codeReferenceManager.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,c"), "AUS_Anchors_Vrkc", this.codeReferenceManager, "Anchor_ShearBreakout", Array.Empty<string>(), connectionChecksResourceProvider), new ColValue("ConcreteShearBreakOutResistance", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "Rk,cp"), "AUS_Anchors_Vrkcp", this.codeReferenceManager, "Anchor_Pryout", Array.Empty<string>(), connectionChecksResourceProvider), new ColValue("ConcretePryOutfailureResistance", fc));

            // These are utilization columns for shear and for the tension-shear steel interaction.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider), new ColValue("UnityCheckShearMax", chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider), new ColValue("InteractionTensionShearSteel", chc));

            // Unlike RegCol, RegBaseCol also receives the isDetailing flag from the constructor,
            // which ties the Detailing column to the Detailing analysis setting.
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), this.isDetailing);
            RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));

            // From here on every column carries TableType.DesignData.
            RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltAssemblyName", scc));
            RepTabMan.RegCol(new ColNameHead("GapCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("StandOffGap", plc));

            // The stand-off compression, shear and bending resistances each pass their own
            // reference key to codeReferenceManager.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;N", "c"), "StandOffAnchorCompressiveResistance", this.codeReferenceManager, "StandOffCompression", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData), new ColValue("CompressionResistance", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "w"), "StandOffAnchorShearResistance", this.codeReferenceManager, "StandOffShear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData), new ColValue("BoltShearResistanceAnchor", fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;M", "s"), "StandOffAnchorBendingResistance", this.codeReferenceManager, "StandOffBending", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData), new ColValue("MomentResistance", mc));

            // The method returns the same inherited manager it just filled.
            return RepTabMan;
        }

        #endregion Methods
    }
}
