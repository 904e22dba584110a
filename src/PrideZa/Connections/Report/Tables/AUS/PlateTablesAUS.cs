/*
 * Registers the AUS plate report columns on the manager inherited from TablesBase and returns it.
 * The columns depend on the analysis type and on two facts derived from the input lists. More than
 * one design-data row adds the material column to the main table, and any plate flagged for HSS
 * reduction adds a Cf column. Fire analysis places temperature and an Fy(T) header in the main
 * table and drops the design-data section. Fatigue adds a limit-status column, and CD analysis
 * adds overstrength and strain-hardening factors to the design data.
 */
using System.Collections.Generic;

using System.Linq;

using ConModeler.ConnectionPlugIn;

using PrideZa.Connections.Report.Helpers;

using PrideZa.Connections.Report.Providers;



namespace PrideZa.Connections.Report.Tables.AUS
{

    /// <summary>

    /// Provides tables related to plates.

    /// </summary>

    internal class PlateTablesAUS : TablesBase, ITableManagerProviderPlates

    {

        /// <summary>

        /// Resource provider for connection checks.

        /// </summary>

        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;



        /// <summary>

        /// Initializes a new instance of the <see cref="PlateTablesAUS"/> class.

        /// </summary>

        /// <param name="analysisType">Analysis type.</param>

        /// <param name="cultureInfo">Culture information.</param>

        /// <param name="connectionChecksResourceProvider">Resource provider for connection checks.</param>

        public PlateTablesAUS(ConnectionHeaderData.AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)

            : base(analysisType, cultureInfo)

        {

            // Stored without a null check and passed to every header GetPlates builds.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;

        }



        /// <summary>

        /// Gets plates.

        /// </summary>

        /// <param name="plateResults">Collection of plate check results.</param>

        /// <param name="designDataResults">Collection of design data results.</param>

        /// <returns>The report table manager for plates.</returns>

        public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)

        {

            // Only the row count matters: 0 or 1 design rows give false, 2 or more give true. A
            // null list throws NullReferenceException.
            var plasticAnalysis = designDataResults.Count > 1;

            // True if at least one plate result has IsHSSReduction set; an empty list gives false.
            // The flag controls the Cf column in both the fire main table and the design-data
            // table.
            var supportHssReduction = plateResults.Any(p => p.IsHSSReduction);



            // Main

            this.RepTabMan.RegCol(new ColNameHead("Name", this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.Name), scc));

            if (plasticAnalysis)

            {

                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.MaterialName), scc));

            }

            // Outside fire analysis, Fy comes right after the optional material column and before
            // the thickness. In fire analysis the same MaterialFy value appears later under the
            // Fy(T) header instead, so the main table has exactly one Fy column.
            if (!this.IsAnalysisTypeFIR)
            {

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y"), nameof(PlateMainDataAUS.Fy), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.MaterialFy), sc));

            }

            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), nameof(PlateMainDataAUS.PlateThickness), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.Thickness), thc));

            if (this.IsAnalysisTypeFIR)

            {

                // In fire analysis the order is thickness, temperature, optional Cf, then Fy(T),
                // all before the load case.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03B8"), nameof(PlateMainDataAUS.FireTemperature), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.FireTemperature), temp));

                if (supportHssReduction)

                {

                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), nameof(PlateMainDataAUS.CfForHss), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.Cf), cc));

                }

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Fy(T)"), nameof(PlateMainDataAUS.Fy), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.MaterialFy), sc));

            }

            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.LoadCase), scc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03C3", "Ed"), nameof(PlateMainDataAUS.MaxEquivalentStress), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.MaxStress), sc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03B5", "Pl"), nameof(PlateMainDataAUS.MaxStrainPlastic), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.MaxStrain), chc));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03C3", "c,Ed"), nameof(PlateMainDataAUS.ContactStress), this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.ContactStress), sc));
            if (this.IsAnalysisTypeFAT)
            {
                // Fatigue only: adds a column bound to LimitCheckStatus just before the status
                // column.
                this.RepTabMan.RegCol(new ColNameHead("ElasticCaption", this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.LimitCheckStatus), owc));
            }
            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider), new ColValue(nameof(PlateMainDataAUS.CheckStatus), csc));

            // Design

            if (!this.IsAnalysisTypeFIR)
            {

                // The whole design-data section is skipped in fire analysis, so there Cf for HSS
                // appears only in the main table.
                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignDataAUS.MaterialName), scc));

                if (supportHssReduction)
                {

                    // nameof yields only the member name, so PlateDesignAUS.Cf produces just the
                    // string Cf; the type qualifier does not select the data source.
                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), nameof(PlateDesignAUS.CfForHss), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignAUS.Cf), cc));
                }



                if (this.IsAnalysisTypeCD)

                {

                    // In CD analysis the design columns run material, optional Cf, overstrength
                    // factor, Fy, strain-hardening factor, then limit strain. Other non-fire types
                    // omit the two factors.
                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("0.9 \u03A6", "om"), nameof(PlateDesignAUS.DissMatOverstrengthFactor), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignAUS.OverstrengthFactor), cc));
                }

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y"), nameof(PlateDesignDataAUS.Fy), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignDataAUS.MaterialFy), sc));

                if (this.IsAnalysisTypeCD)
                {

                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03A6", "os"), nameof(PlateDesignAUS.Gammash), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignAUS.StrainHardeningFactor), cc));

                }

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("\u03B5", "lim"), nameof(PlateDesignDataAUS.SigmaLim), this.connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PlateDesignDataAUS.LimitPlasticStrain), chc));
            }
            // Returns the inherited manager with the columns for this analysis type registered on
            // it.
            return this.RepTabMan;

        }

    }

}
