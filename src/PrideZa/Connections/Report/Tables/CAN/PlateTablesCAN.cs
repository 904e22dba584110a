/*
 * Builds the column layout for the Canadian plate check report. Columns go on the inherited table
 * manager, into a main results table and, outside fire analysis, into a design data table. Which
 * columns appear depends on the analysis type flags from TablesBase and on two facts read from the
 * inputs. More than one design data entry adds a material column, and any plate with the HSS
 * reduction flag adds a C_f column. The calls run top to bottom, so the conditional columns sit
 * between the fixed ones at the positions written.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Checks;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using TableType = PrideZa.Connections.Report.Helpers.TableType;
namespace PrideZa.Connections.Report.Tables.CAN
{
	internal class PlateTablesCAN : TablesBase, ITableManagerProviderPlates
	{
		#region private
		private IConnectionChecksResourceProvider csResourceProvider;
		#endregion
		public PlateTablesCAN(
					ConnectionHeaderData.AnalysisCheckType analysisType,
					CultureInfo cultureInfo,
					IConnectionChecksResourceProvider connectionChecksResourceProvider
					) :
					base(analysisType, cultureInfo)
		{
			csResourceProvider = connectionChecksResourceProvider;
		}

		public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
		{
			// Two or more design data entries (for example Count 2) add the material name column;
			// with 0 or 1 entries it is left out. A null list throws NullReferenceException here.
			bool twoMaterials = designDataResults.Count > 1;
			// True if at least one plate carries the HSS reduction flag, and false for an empty
			// list.
			bool isHssReduction = plateResults.Any(p => p.IsHSSReduction);
			RepTabMan.RegCol(new ColNameHead("Name", csResourceProvider, TableType.MainTable),
										new ColValue("Name", scc));
			if (twoMaterials)
			{
				RepTabMan.RegCol(new ColNameHead("MaterialCaption", csResourceProvider, TableType.MainTable),
								new ColValue("MaterialName", scc));
			}
			// Outside fire analysis, yield strength comes before thickness under F_y. In fire
			// analysis the same MaterialFy value is registered later under F_ym, after the
			// temperature column.
			if (!IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y"), "Fy", csResourceProvider, TableType.MainTable),
							new ColValue("MaterialFy", sc));
			}
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "p"), "PlateThickness", csResourceProvider, TableType.MainTable),
							new ColValue("Thickness", thc));

			// For a fire analysis with one HSS plate and one design data entry, the main table
			// starts Name, t_p, θ, C_f, F_ym, followed by the load, stress, strain and status
			// columns.
			if (IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", csResourceProvider, TableType.MainTable),
								new ColValue("FireTemperature", temp));
				if (isHssReduction)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", csResourceProvider, TableType.MainTable),
									new ColValue("Cf", cc));
				}
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "ym"), "Fy", csResourceProvider, TableType.MainTable),
								new ColValue("MaterialFy", sc));
			}

			RepTabMan.RegCol(new ColNameHead("Loads", csResourceProvider, TableType.MainTable),
							new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "Ed"), "MaxEquivalentStress", csResourceProvider, TableType.MainTable),
							new ColValue("MaxStress", sc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "Pl"), "MaxStrainPlastic", csResourceProvider, TableType.MainTable),
							new ColValue("MaxStrain", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "c,Ed"), "ContactStress", csResourceProvider, TableType.MainTable),
							new ColValue("ContactStress", sc));

			// Fatigue analysis adds the elastic limit status column immediately before the overall
			// status column.
			if (IsAnalysisTypeFAT)
			{
				RepTabMan.RegCol(new ColNameHead("ElasticCaption", csResourceProvider, TableType.MainTable),
							new ColValue("LimitCheckStatus", owc));
			}
			RepTabMan.RegCol(new ColNameHead("Status", csResourceProvider, TableType.MainTable),
							new ColValue("CheckStatus", csc));

			// The design data table is built only outside fire analysis. For CD with no HSS plate
			// its columns are Material, R_y, F_y, R_sh and ε_lim. Other analysis types drop both R
			// columns.
			if (!IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColNameHead("MaterialCaption", csResourceProvider, TableType.DesignData),
									new ColValue("MaterialName", scc));
				if (IsAnalysisTypeCD)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "y"), "DissMatOverstrengthFactor", csResourceProvider, TableType.DesignData),
							new ColValue("OverstrengthFactor", cc));
				}
				if (isHssReduction)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CfForHss", csResourceProvider, TableType.DesignData),
									new ColValue("Cf", cc));
				}
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "y"), "Fy", csResourceProvider, TableType.DesignData),
						new ColValue("MaterialFy", sc));
				if (IsAnalysisTypeCD)
				{
					RepTabMan.RegCol(new ColValHead(new HeaderSymbol("R", "sh"), "Gammash", csResourceProvider, TableType.DesignData),
							new ColValue("StrainHardeningFactor", cc));

				}
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("ε", "lim"), "SigmaLim", csResourceProvider, TableType.DesignData),
							new ColValue("LimitPlasticStrain", chc));

			}
			return RepTabMan;

		}
	}
}
