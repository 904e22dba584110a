/*
 * Registers the report columns for plate check results under the SNIP rules; the layout depends on
 * the analysis type and on the lists passed in. Fire analysis puts temperature, Cf and Ry in the
 * main table and registers no design data table. Other types put material and strength parameters
 * in the design data table, with overstrength and strain hardening factors added for CD and an
 * elastic status column added for fatigue. The plate results decide whether Cf appears, and the
 * number of design data results decides whether material shows in the main table.
 */
using ConnectionCheck;
using ICheckPlateRes = ConModeler.ConnectionPlugIn.PlateCheckResData;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PrideZa.Connections.Report.Tables.SNIP
{
    internal class PlateTablesSNIP : TablesBase, ITableManagerProviderPlates
    {
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

        public PlateTablesSNIP(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
        }

        /// <summary>
        /// Neither list is modified. designDataResults is read only for its Count, and plateResults
        /// only for the HSS reduction test.
        /// </summary>
        public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
        {
            RepTabMan.RegCol(new ColNameHead("Name", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.Name), sCaseCont));
            // With two or more design data results, material is shown per row in the main table.
            // With one or none it appears only in the design data table, or not at all under fire
            // analysis, where that table is not built.
            if (designDataResults.Count > 1)
            {
                RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.MaterialName), sCaseCont));
            }

            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.Thickness), thickness));
            // One plate with IsHSSReduction is enough to add the Cf column for every row, and an
            // empty plateResults gives false and no Cf column. The flag is computed once and
            // serves both the fire and the design data branches.
            bool isHSSReduction = plateResults.Any(p => p.IsHSSReduction);
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), nameof(ICheckPlateRes.FireTemperature), connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.FireTemperature), temperature));
                if (isHSSReduction)
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Cf", numb));
                }

                // Under fire the Ry column sits in the main table before Loads, since no design
                // data table is registered in that case.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "y"), "Fy", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialFyReducedByGammaM_RUS", stress));
            }

            RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.LoadCase), sCaseCont));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxEquivalentStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.MaxStress), stress));
            // Plastic strain uses the unityChck format, the same format as the limit plastic
            // strain in the design data table.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.MaxStrain), unityChck));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.ContactStress), stress));
            if (IsAnalysisTypeFAT)
            {
                // Only fatigue adds this column. It reads LimitCheckStatus with resChckContC and
                // is placed just before Status.
                RepTabMan.RegCol(new ColNameHead("ElasticCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.LimitCheckStatus), resChckContC));
            }

            RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue(nameof(ICheckPlateRes.CheckStatus), chckStCont));
            // For non-fire types the design data order is: material, γov for CD, Cf if any plate
            // has HSS reduction, Ry, γsh for CD, then the limit plastic strain. For example, a CD
            // analysis with no HSS reduction gives material, γov, Ry, γsh and εlim.
            if (!IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(ICheckPlateRes.MaterialName), sCaseCont));
                if (IsAnalysisTypeCD)
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "ov"), "DissMatOverstrengthFactor", connectionChecksResourceProvider, TableType.DesignData), new ColValue("OverstrengthFactor", numb));
                }

                if (isHSSReduction)
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", connectionChecksResourceProvider, TableType.DesignData), new ColValue("Cf", numb));
                }

                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "y"), "Fy", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialFyReducedByGammaM_RUS", stress));
                if (IsAnalysisTypeCD)
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "sh"), "Gammash", connectionChecksResourceProvider, TableType.DesignData), new ColValue("StrainHardeningFactor", numb));
                }

                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", connectionChecksResourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", unityChck));
            }

            return RepTabMan;
        }
    }
}
