/*
 * Registers the columns of the IS plate check table on the inherited report table manager and
 * returns it. Which columns appear depends on the base class's analysis type flags and on the two
 * result lists passed in. The material column appears only when there is more than one design data
 * entry. The Cf column appears only when some plate has the HSS reduction. Capacity design adds
 * its own yield strength and a strain hardening factor, and fire adds temperature and yield
 * strength after the thickness. Fatigue adds an elastic limit column and a design data table.
 */
namespace PrideZa.Connections.Report.Tables.IS
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using ConModeler.ConnectionPlugIn;
    using PrideZa.Connections.Report.Helpers;
    using PrideZa.Connections.Report.Providers;

    /// <summary>
    /// delegate for <see cref="ITableManagerProviderPlates.GetPlates"/>
    /// </summary>
    internal class PlateTablesIS : TablesBase, ITableManagerProviderPlates
    {
        /// <summary>
        /// Source of the localized header text for every column header.
        /// </summary>
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlateTablesIS"/> class.
        /// </summary>
        /// <param name="analysisType">Instance of the ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType</param>
        /// <param name="cultureInfo">Culture information's</param>
        /// <param name="connectionChecksResourceProvider">IConnectionChecksResourceProvider object</param>
        public PlateTablesIS(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <summary>
        /// Get <see cref="ReportTableManager"/> of plates.
        /// </summary>
        /// <param name="plateResults">List of PlateCheckResData</param>
        /// <param name="designDataResults">List of material data</param>
        /// <returns>ReportTableManager object</returns>
        public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
        {
            this.RepTabMan.RegCol(new ColNameHead("Name", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", this.StringColFormat));
            // Example: two design data entries register the material column, while one or none do
            // not; a null list throws here.
            if (designDataResults.Count > 1)
            {
                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialName", this.StringColFormat));
            }

            // Evaluated once and used twice: it decides the main table Cf column and, for fatigue,
            // the design data Cf column. A null plateResults makes Any throw
            // ArgumentNullException.
            bool isHssAtLeastOnce = plateResults.Any(p => p.IsHSSReduction);
            // Fatigue is excluded because its Cf column is registered in the design data table
            // further down.
            if (isHssAtLeastOnce && !this.IsAnalysisTypeFAT)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Cf", this.CoefColFormat));
            }

            // Registers fyd before the thickness for types other than fire and capacity design;
            // fire adds its fyd after thickness and temperature, and capacity design shows a
            // different value.
            if (!this.IsAnalysisTypeFIR && !this.IsAnalysisTypeCD)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "yd"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialDesignFy", this.StressColFormat));
            }

            if (this.IsAnalysisTypeCD)
            {
                // Capacity design shows MaterialFyForCapacityDesign under the same fyd header,
                // plus the strain hardening factor γsh.
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "yd"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialFyForCapacityDesign", this.StressColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "sh"), "Gammash", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("StrainHardeningFactor", this.CoefColFormat));
            }

            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("Thickness", this.ThicknessColFormat));
            // Fire registers θ and then fyd after the thickness column, rather than before it as
            // in the general case.
            if (this.IsAnalysisTypeFIR)
            {
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("FireTemperature", this.TempColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "yd"), "FyDesign", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialDesignFy", this.StressColFormat));
            }

            this.RepTabMan.RegCol(new ColNameHead("Loads", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", this.StringColFormat));
            // Result columns: equivalent stress, plastic strain (using the check format) and
            // contact stress.
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxEquivalentStress", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStress", this.StressColFormat));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStrain", this.CheckColFormat));
            this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("ContactStress", this.StressColFormat));
            if (this.IsAnalysisTypeFAT)
            {
                // Fatigue only: elastic limit status with the OK/warning format, registered before
                // the general status.
                this.RepTabMan.RegCol(new ColNameHead("ElasticCaption", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", this.OkWarnColFormat));
            }

            this.RepTabMan.RegCol(new ColNameHead("Status", this.connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", this.StatusColFormat));

            if (this.IsAnalysisTypeFAT)
            {
                // Fatigue design data always includes the material, unlike the count-based
                // material column in the main table. It then adds Cf only when some plate has the
                // HSS reduction, followed by fyd and the limit plastic strain.
                this.RepTabMan.RegCol(new ColNameHead("MaterialCaption", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", this.StringColFormat));
                if (isHssAtLeastOnce)
                {
                    this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("Cf", this.CoefColFormat));
                }

                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "yd"), "FyDesign", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialDesignFy", this.StressColFormat));
                this.RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", this.connectionChecksResourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", this.CheckColFormat));
            }

            return this.RepTabMan;
        }
    }
}
