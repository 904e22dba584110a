/*
 * Builds the report column layout for weld check results under the Canadian steel settings. The
 * constructor keeps the resource provider and reads the detailing flag once. GetWelds picks one of
 * three column sets from the inherited analysis-type flags: fire, fatigue, or any other type. It
 * registers that set on the inherited RepTabMan. For every type it then appends two design-data
 * columns, material and electrode strength, and returns the same manager.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.CAN
{
    /// <summary>
    /// Table manager for welds for Can
    /// </summary>
    internal class WeldTablesCAN : TablesBase, ITableManagerProviderWelds
    {
        #region Private fields

        private IConnectionChecksResourceProvider connectionChecksResourceProvider;
        /// <summary>
        /// Only the final else branch of GetWelds reads this flag, so the fire and fatigue layouts
        /// get no Detailing column.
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
        public WeldTablesCAN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCAN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            // The provider is not null-checked; it is handed straight to every header built in
            // GetWelds.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            // Every link in this property chain must be non-null, otherwise construction throws a
            // NullReferenceException.
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// create welds results report tables
        /// </summary>
        /// <param name="designDataResults"></param>
        /// <returns></returns>
        public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
        {
            // FIR is tested before FAT, so if both flags were true the fire layout would be used
            // and the fatigue helper would not be called.
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
                RepTabMan.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider), new ColValue("JoinedItemName", scc));

                RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider), new ColValue("MaterialName", scc));

                // These use the same caption keys as the default branch but with the symbols H and
                // t/w instead of T/h and L/s. Editing a symbol here leaves the other branch
                // unchanged.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("H"), "WeldSizeTTT", connectionChecksResourceProvider), new ColValue("DesignedThicknessStr", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "w"), "LegSizeCaptionTT", connectionChecksResourceProvider), new ColValue("LegSizeStr", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "Length", connectionChecksResourceProvider), new ColValue("Length", plc));

                // The fire-only column is FireTemperature, placed after the critical element
                // length. The remaining columns mirror the default branch except that no Detailing
                // column is registered.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L", "c"), "CritElemLengthCaptionTT", connectionChecksResourceProvider), new ColValue("LengthElem", plc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider), new ColValue("FireTemperature", temp));

                RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "w"), "WeldForceElem", connectionChecksResourceProvider), new ColValue("Fn", fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "r"), "WeldResistance", connectionChecksResourceProvider), new ColValue("Rnd", fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksResourceProvider), new ColValue("UnityCheckStress", chc));

                RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
            }
            else if (IsAnalysisTypeFAT)
            {
                // The fatigue column set comes entirely from the shared helper, which receives
                // this same manager and resource provider.
                FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, connectionChecksResourceProvider);
            }
            else
            {
                // Default layout for any analysis type that is neither fire nor fatigue.
                RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
                RepTabMan.RegCol(new ColNameHead("Edge", connectionChecksResourceProvider), new ColValue("JoinedItemName", scc));

                RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider), new ColValue("MaterialName", scc));

                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "h"), "WeldSizeTTT", connectionChecksResourceProvider), new ColValue("DesignedThicknessStr", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L", "s"), "LegSizeCaptionTT", connectionChecksResourceProvider), new ColValue("LegSizeStr", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "Length", connectionChecksResourceProvider), new ColValue("Length", plc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L", "c"), "CritElemLengthCaptionTT", connectionChecksResourceProvider), new ColValue("LengthElem", plc));
                RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "w"), "WeldForceElem", connectionChecksResourceProvider), new ColValue("Fn", fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "r"), "WeldResistance", connectionChecksResourceProvider), new ColValue("Rnd", fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", connectionChecksResourceProvider), new ColValue("UnityCheckStress", chc));
                // RegBaseCol passes the isDetailing flag captured in the constructor along with
                // the Detailing column.
                RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), this.isDetailing);
                RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
            }

            // This runs after whichever branch was taken, so every analysis type gets these
            // DesignData columns. In the fire and default layouts MaterialName is therefore
            // registered twice: once untagged inside the branch and once here with
            // TableType.DesignData.
            RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", scc));
            // The electrode strength Xu appears only in the design-data columns, never in the
            // branch-specific ones.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("X", "u"), "WeldStrengthElectrode", connectionChecksResourceProvider, TableType.DesignData), new ColValue("Xu", sc));

            // The method returns the same inherited manager it filled, with the branch columns
            // first and the two design-data columns after them.
            return RepTabMan;
        }

        #endregion Methods
    }
}
