/*
 * Builds the column layout of the plate check table for the CHN report. The analysis type flags
 * from TablesBase choose which yield strength, fire, capacity design and fatigue columns are
 * registered, and where they are placed. Fatigue analysis also fills a second, design data table
 * with material columns. Columns are registered on the inherited table manager in the order of the
 * calls, and that same manager is returned.
 */
namespace PrideZa.Connections.Report.Tables.CHN
{
    using System.Collections.Generic;
    using System.Linq;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;
    using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
    using ConModeler.ConnectionPlugIn;

    /// <summary>
    /// The base PlateTables based on general template. Values are set according to the report settings which is class created by the GUI profile.
    /// </summary>
    internal class PlateTablesCHN : TablesBase, ITableManagerProviderPlates
    {
        /// <summary>
        /// Gives the resource texts for every header in both the main table and the design data
        /// table.
        /// </summary>
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public PlateTablesCHN(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <inheritdoc />>
        public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
        {
            this.RepTabMan.RegCol(new ColNameHead("Name", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.scc));
            // The design data list is used only for its count here, so one entry adds no material
            // column to the main table.
            if (designDataResults.Count > 1)
            {
                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialName", this.scc));
            }

            // Checks every plate result. An empty list gives false, and then no Cf column is added
            // to either table.
            bool anyPlacteIsHssReduceted = plateResults.Any(p => p.IsHSSReduction);
            // For fatigue, the Cf column goes to the design data table further down instead of the
            // main table.
            if (anyPlacteIsHssReduceted && !this.IsAnalysisTypeFAT)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Cf", this.cc));
            }

            // When neither the fire nor the capacity design flag is set, the design yield strength
            // column comes before the thickness.
            if (!this.IsAnalysisTypeFIR && !this.IsAnalysisTypeCD)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialDesignFy", this.sc));
            }

            // Capacity design shows the yield strength used for capacity design in place of the
            // design yield strength, together with the strain hardening factor. Both columns come
            // before the thickness.
            if (this.IsAnalysisTypeCD)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialFyForCapacityDesign", this.sc));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "sh"), "Gammash", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("StrainHardeningFactor", this.cc));
            }

            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Thickness", this.thc));
            // Under fire analysis, the temperature and design yield strength columns come after
            // the thickness. If at most one of the fire and capacity design flags is set, the main
            // table gets exactly one yield strength column.
            if (this.IsAnalysisTypeFIR)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("FireTemperature", this.temp));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialDesignFy", this.sc));
            }

            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.scc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxEquivalentStress", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStress", this.sc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStrain", this.chc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("ContactStress", this.sc));
            // Under fatigue, the elastic limit check status sits just before the overall status
            // column.
            if (this.IsAnalysisTypeFAT)
            {
                this.RepTabMan.RegCol(new ColNameHead("ElasticCaption", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", this.owc));
            }

            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.csc));
            // Design data columns for fatigue. Take a fatigue run with neither the fire nor the
            // capacity design flag set, one HSS reduced plate, and one design data entry. The main
            // table gets Name, f, t, Loads, σ, ε, σc, the elastic status and Status. The design
            // data table gets the material, Cf, f and ε lim.
            if (this.IsAnalysisTypeFAT)
            {
                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", this.scc));
                if (anyPlacteIsHssReduceted)
                {
                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("Cf", this.cc));
                }

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialDesignFy", this.sc));

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", this.chc));
            }

            return this.RepTabMan;
        }
    }
}
