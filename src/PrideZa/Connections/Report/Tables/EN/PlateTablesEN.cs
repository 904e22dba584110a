/*
 * Builds the column layout of the plate check report table for one analysis type, registering
 * header and value column pairs on the inherited RepTabMan and returning it. GetPlates looks at
 * the two result lists only to decide which optional columns to add. The analysis-type flags from
 * TablesBase decide the rest. Main-table columns come first. Outside fire analysis, a design-data
 * group describing the material follows them.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PrideZa.Connections.Report.Tables.EN;

internal class PlateTablesEN : TablesBase, ITableManagerProviderPlates
{
	/// <summary>
	/// Handed to every header column this class creates.
	/// </summary>
	private IConnectionChecksResourceProvider connectionChecksResourceProvider;

	public PlateTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		: base(analysisType, cultureInfo)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	/// <summary>
	/// Both lists must be non-null: Count on a null designDataResults throws
	/// NullReferenceException, and Any on a null plateResults throws ArgumentNullException. Empty
	/// lists are allowed and only leave out the optional columns.
	/// </summary>
	public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
	{
		// With more than one design-data entry, each main-table row needs its own material name.
		// For example, a Count of 2 adds the material column, while a Count of 1 or 0 leaves it
		// out.
		bool checkMultiple = designDataResults.Count > 1;
		// True if at least one plate has the reduction flag. One flagged plate adds the Cf column
		// for all rows, and an empty list yields false.
		bool hasHssReduction = plateResults.Any((PlateCheckResData p) => p.IsHSSReduction);
		RepTabMan.RegCol(new ColNameHead("Name", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Name", scc));
		if (checkMultiple)
		{
			RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialName", scc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Thickness", thc));
		if (IsAnalysisTypeFIR)
		{
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ", ""), "FireTemperature", connectionChecksResourceProvider, TableType.MainTable), new ColValue("FireTemperature", temp));
		}
		RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LoadCase", scc));
		// Fire analysis builds no design-data group, so Cf and the design fy go into the main
		// table instead.
		if (IsAnalysisTypeFIR)
		{
			if (hasHssReduction)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", connectionChecksResourceProvider, TableType.MainTable), new ColValue("Cf", cc));
			}
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "y"), "Fy", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaterialDesignFy", sc));
		}
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "Ed"), "MaxEquivalentStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStress", sc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", connectionChecksResourceProvider, TableType.MainTable), new ColValue("MaxStrain", chc));
		RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", connectionChecksResourceProvider, TableType.MainTable), new ColValue("ContactStress", sc));
		if (IsAnalysisTypeFAT)
		{
			RepTabMan.RegCol(new ColNameHead("ElasticCaption", connectionChecksResourceProvider, TableType.MainTable), new ColValue("LimitCheckStatus", owc));
		}
		RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider, TableType.MainTable), new ColValue("CheckStatus", csc));
		// Design-data columns are skipped in fire analysis because Cf and fy were already placed
		// in the main table above.
		if (!IsAnalysisTypeFIR)
		{
			RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialName", scc));
			if (IsAnalysisTypeCD)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "ov"), "DissMatOverstrengthFactor", connectionChecksResourceProvider, TableType.DesignData), new ColValue("OverstrengthFactor", cc));
			}
			if (hasHssReduction)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", connectionChecksResourceProvider, TableType.DesignData), new ColValue("Cf", cc));
			}
			// Outside fire analysis the plain MaterialFy value is shown, whereas the fire branch
			// above reads MaterialDesignFy.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "y"), "Fy", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialFy", sc));
			if (IsAnalysisTypeHT)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "u"), "Fu", connectionChecksResourceProvider, TableType.DesignData), new ColValue("MaterialFuWithoutReduction", sc));
			}
			if (IsAnalysisTypeCD)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("γ", "sh"), "Gammash", connectionChecksResourceProvider, TableType.DesignData), new ColValue("StrainHardeningFactor", cc));
			}
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", connectionChecksResourceProvider, TableType.DesignData), new ColValue("LimitPlasticStrain", chc));
		}
		return RepTabMan;
	}
}
