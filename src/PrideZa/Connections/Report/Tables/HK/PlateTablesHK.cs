/*
 * Defines the column layout of the plate check report table, chosen from both the analysis type
 * and the contents of the two result lists passed to GetPlates. A material column appears in the
 * main table only when the design data holds more than one entry. A C_f column appears only when
 * some plate has HSS reduction. Fatigue adds an elastic-limit status column, plus design-data
 * columns for material, C_f, design strength and the limiting plastic strain. Fire analysis
 * registers the design strength after the thickness and temperature instead of before them.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables.Common;
using ConModeler.ConnectionPlugIn;
using static ConModeler.ConnectionPlugIn.ConnectionHeaderData;
using System.Globalization;
using PrideZa.Diagnostics;
using PrideZa.Connections.Report.Tables.IS;
using PrideZa.Connections.Report.Tables.RS;

namespace PrideZa.Connections.Report.Tables.HK
{
	internal class PlateTablesHK : TablesBase, ITableManagerProviderPlates
	{
		PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider _connectionChecksResourceProvider;

		public PlateTablesHK(AnalysisCheckType analysisType, System.Globalization.CultureInfo cultureInfo, PrideZa.Connections.Report.Providers.IConnectionChecksResourceProvider connectionChecksResourceProvider) : base(analysisType, cultureInfo)
		{
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
		{
			// A Count above 1 enables the material column; with zero or one entry it is left out.
			// designDataResults must be non-null.
			bool hasMaterialDiffernt = designDataResults.Count > 1;
			// Only entries whose IsHSSReduction equals true count. An empty list gives false, and
			// a null list makes Any throw ArgumentNullException.
			bool hasHssReduction = plateResults.Any(p => p.IsHSSReduction == true);

			RepTabMan.RegCol(new ColNameHead("Name", _connectionChecksResourceProvider), new ColValue("Name", scc));
			if (hasMaterialDiffernt)
			{
				RepTabMan.RegCol(new ColNameHead("MaterialCaption", _connectionChecksResourceProvider), new ColValue("MaterialName", scc));
			}

			// In fatigue the C_f column is not registered here but among the design-data columns
			// further down.
			if (hasHssReduction && !IsAnalysisTypeFAT)
			{
				RepTabMan.RegCol(new ColValHead( new HeaderSymbol("C", "f"), "CfForHss", _connectionChecksResourceProvider), new ColValue("Cf", cc));
			}

			// Outside fire analysis the design strength is registered before the thickness; in
			// fire it comes after the temperature. Either way f is registered once among the
			// ordinary columns.
			if (!IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", _connectionChecksResourceProvider), new ColValue("MaterialDesignFy", sc));
			}

			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", _connectionChecksResourceProvider), new ColValue("Thickness", thc));
            if (IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", _connectionChecksResourceProvider), new ColValue("FireTemperature", temp));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", _connectionChecksResourceProvider), new ColValue("MaterialDesignFy", sc));
			}
			RepTabMan.RegCol(new ColNameHead("Loads", _connectionChecksResourceProvider), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ"), "MaxEquivalentStress", _connectionChecksResourceProvider), new ColValue("MaxStress", sc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", _connectionChecksResourceProvider), new ColValue("MaxStrain", chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", _connectionChecksResourceProvider), new ColValue("ContactStress", sc));

			// Fatigue only: the value LimitCheckStatus is shown under the ElasticCaption header,
			// just before Status.
			if (IsAnalysisTypeFAT == true)
			{
				RepTabMan.RegCol(new ColNameHead("ElasticCaption", _connectionChecksResourceProvider), new ColValue("LimitCheckStatus", owc));
			}

			RepTabMan.RegCol(new ColNameHead("Status", _connectionChecksResourceProvider), new ColValue("CheckStatus", csc));

			if (IsAnalysisTypeFAT == true)
            {
				// In fatigue the material name always goes into the design data, whatever
				// hasMaterialDiffernt says. The design strength is registered here as well as
				// among the ordinary columns.
				RepTabMan.RegCol(new ColNameHead("MaterialCaption", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", scc));
				if (hasHssReduction)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("Cf", cc));
				}
				
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f"), "FyDesign", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialDesignFy", sc));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", _connectionChecksResourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", chc));
			}
			// Example: a fire analysis with one design-data entry and no HSS reduction registers
			// Name, t_p, θ, f, Loads, σ, ε_Pl, σ_c,Ed and Status, with no design-data columns.
			return RepTabMan;
		}
	}
}
