/*
 * Registers the AUS preloaded bolt report columns on the manager inherited from TablesBase and
 * returns it. The constructor stores the resource provider that every header uses and copies the
 * detailing flag from the steel settings. GetPreloadedBolts then registers one main-table layout,
 * with no branch on analysis type and no design-data section.
 */
using ConModeler.ConnectionPlugIn;

using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

using PrideZa.Connections.Report.Helpers;

using PrideZa.Connections.Report.Providers;

using PrideZa.Connections.Report.Tables.Common;



namespace PrideZa.Connections.Report.Tables.AUS
{
    /// <summary>

    /// Provides tables related to preloaded bolts.

    /// </summary>

    internal class PreloadedBoltTablesAUS : TablesBase, ITableManagerProviderPreloadedBolts

    {

        /// <summary>

        /// Resource provider for connection checks.

        /// </summary>

        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;



        /// <summary>

        /// Indicates whether the detailing is enabled.

        /// </summary>

        private readonly bool isDetailing;



        /// <summary>

        /// Initializes a new instance of the <see cref="PreloadedBoltTablesAUS"/> class.

        /// </summary>

        /// <param name="analysisType">Analysis type.</param>

        /// <param name="cultureInfo">Culture information.</param>

        /// <param name="steelSettings">The <see cref="SteelAUS"/>.</param>

        /// <param name="connectionChecksResourceProvider">Resource provider for connection checks.</param>

        public PreloadedBoltTablesAUS(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, SteelAUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)

            : base(analysisType, cultureInfo)

        {

            // Stored without a null check and passed to every header in GetPreloadedBolts.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;

            // Copied once as a bool at construction. Each link of the settings chain must be
            // non-null, or construction throws NullReferenceException.
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;

        }



        /// <summary>

        /// Gets preloaded bolts.

        /// </summary>

        /// <returns>The report table manager for preloaded bolts.</returns>

        public ReportTableManager GetPreloadedBolts()

        {

            // Main

            this.RepTabMan.RegCol(new ColNameHead("Item", this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.Name), scc));
            this.RepTabMan.RegCol(new ColNameHead("GradeCaption", this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.BoltAssemblyName), scc));
            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.LoadCase), scc));
            // Unlike the ordinary bolt layout, this one has no tension utilization or bearing
            // columns. Only the shear resistance and the shear and tension-shear utilizations
            // follow the two forces.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("N", "tf"), nameof(PretensionedBoltMainDataAUS.BoltTensionForce), this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.BoltTensionForce), fc));
            // The header key BoltShearForcePre and the bound member BoltShearForce are separate
            // nameof targets.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V*", "sf"), nameof(PretensionedBoltMainDataAUS.BoltShearForcePre), this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.BoltShearForce), fc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;V", "sf"), nameof(PretensionedBoltMainDataAUS.BoltShearResistanceAUS), this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.BoltShearResistance), fc));
            // Shear utilization binds to UnityCheckShear here rather than a maximum variant.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), nameof(PretensionedBoltMainDataAUS.UtilizationShear), this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.UnityCheckShear), chc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), nameof(PretensionedBoltMainDataAUS.UtilizationTensShearAUS), this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.InteractionTensionShear), chc));

            // nameof yields only the member name, so this binds to IsDetailingStatusForReportOK
            // even though it is qualified by BoltMainDataAUS rather than
            // PretensionedBoltMainDataAUS. The column goes through RegBaseCol with the isDetailing
            // value.
            this.RepTabMan.RegBaseCol(new ColNameHead("Detailing", this.connectionChecksResourceProvider), new ColValue(nameof(BoltMainDataAUS.IsDetailingStatusForReportOK), bYNc), this.isDetailing);
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider), new ColValue(nameof(PretensionedBoltMainDataAUS.CheckStatus), csc));

            // Returns the inherited manager after the ten registrations above.
            return this.RepTabMan;

        }

    }

}
