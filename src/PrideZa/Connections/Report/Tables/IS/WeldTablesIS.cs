/*
 * Builds the IS weld report table and returns the inherited RepTabMan. GetWelds chooses the
 * main-table columns by analysis type in a fixed order of tests: fire analyses get the weld
 * columns plus a fire temperature column, fatigue analyses delegate to FatigueTablesHelper, and
 * all other types get the weld columns plus a detailing column. After any branch, two design-data
 * columns, the material name and the f_uw value, are added. The steel settings are kept only for
 * the detailing flag, which is read at call time.
 */
using System.Collections.Generic;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;

namespace PrideZa.Connections.Report.Tables.IS
{
	internal class WeldTablesIS : TablesBase, ITableManagerProviderWelds
	{
		/// <summary>
		/// Held for the detailing flag; unlike PreloadedBoltTablesIS the flag is read during
		/// GetWelds rather than copied in the constructor, so the setting's value at table build
		/// time is used.
		/// </summary>
		private SteelIND steelSettings;
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		public WeldTablesIS(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelIND steelSettings,
            IConnectionChecksResourceProvider connectionChecksResourceProvider)
			: base(analysisType, cultureInfo)
		{
			this.steelSettings = steelSettings;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		}

		public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
		{
			// Fire is tested first, so it wins over fatigue: with IsAnalysisTypeFIR and
			// IsAnalysisTypeFAT both true, the twelve fire columns are registered and the fatigue
			// helper is skipped.
			if (IsAnalysisTypeFIR)
			{
				RepTabMan.RegCol(new ColNameHead(Locks.LblItem, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Name, FormatCurrentCulture));
				RepTabMan.RegCol(new ColNameHead(Locks.TPrimWeldEdge, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.JoinedItemName, FormatCurrentCulture));
				RepTabMan.RegCol(new ColNameHead(Locks.LblElectrode, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.MaterialName, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "t"), "ThroatThicknessWeldIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.DesignedThicknessStr, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "j"), "WeldLj_IS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Length, FormatOneDecForValueZero));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "je"), "WeldLje_IS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LengthElem, FormatOneDecForValueZero));
                // The fire branch shares the item, edge, electrode, throat and length columns with
                // the default branch and inserts the temperature column between them and the load
                // column; it has no detailing column.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.FireTemperature, FormatOneDec));
				RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LoadCase, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "e"), "WeldEqStressIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Fn, BaseResultConverter.ValueDisplayValNewtonWithForceCult));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "wd"), "WeldDesignStrengthIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Rnd, BaseResultConverter.ValueDisplayValNewtonWithForceCult));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.UnityCheckStress, FormatCheck));
				RepTabMan.RegCol(new ColNameHead(Locks.LblStatus, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.CheckStatus, CheckStatusConverter));

			}
			else if (IsAnalysisTypeFAT)
			{
				// The helper registers the fatigue weld columns itself; the design-data columns
				// below are still appended after it.
				FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, connectionChecksResourceProvider);
			}
			else
			{
				RepTabMan.RegCol(new ColNameHead(Locks.LblItem, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Name, FormatCurrentCulture));
				RepTabMan.RegCol(new ColNameHead(Locks.TPrimWeldEdge, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.JoinedItemName, FormatCurrentCulture));
				RepTabMan.RegCol(new ColNameHead(Locks.LblElectrode, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.MaterialName, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "t"), "ThroatThicknessWeldIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.DesignedThicknessStr, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "j"), "WeldLj_IS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Length, FormatOneDecForValueZero));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("l", "je"), "WeldLje_IS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LengthElem, FormatOneDecForValueZero));
				RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LoadCase, FormatCurrentCulture));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "e"), "WeldEqStressIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Fn, BaseResultConverter.ValueDisplayValNewtonWithForceCult));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "wd"), "WeldDesignStrengthIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Rnd, BaseResultConverter.ValueDisplayValNewtonWithForceCult));
				RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.UnityCheckStress, FormatCheck));

                // Read from the held settings on each call; a null anywhere along this chain
                // throws NullReferenceException, but only in the default branch.
                bool detailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
                // The detailing flag goes to RegBaseCol together with the column, so this column
                // depends on the setting while the status column after it does not.
                RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.IsDetailingStatusForReportOK, BoolConverter.YNc), detailing);
                RepTabMan.RegCol(new ColNameHead(Locks.LblStatus, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.CheckStatus, CheckStatusConverter));

            }

			// Design
			RepTabMan.RegCol(new ColNameHead("MaterialCaption", connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.MaterialName, FormatCurrentCulture));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "uw"), "WeldFuwIS", connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.Fuw, BaseResultConverter.ValueDisplayValNewtonWithForceCult));
			
			return RepTabMan;
		}

	}
}
