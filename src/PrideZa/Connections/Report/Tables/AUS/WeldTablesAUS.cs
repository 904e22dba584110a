/*
 * Builds the weld-check report table for Australian steel settings by registering column headers
 * and value bindings on the table manager inherited from TablesBase, then returning that manager.
 * The constructor stores the resource provider and the detailing flag. GetWelds then picks one of
 * three column layouts from the analysis-type flags on the base class: fire, fatigue, or the
 * default layout. Each column pairs a header, whose caption key is resolved through the resource
 * provider, with a value bound to a WeldCheckResDataAdapter property by name.
 */
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Settings;
using System.Globalization;
using PrideZa.Connections.Report.Tables.Common;

namespace PrideZa.Connections.Report.Tables.AUS
{
    internal class WeldTablesAUS : TablesBase, ITableManagerProviderWelds
    {
        /// <summary>
        /// Resource provider handed to every header built here, so each caption key such as "Item"
        /// or "WeldFuw" is looked up through it.
        /// </summary>
        private IConnectionChecksResourceProvider im;
        /// <summary>
        /// Captured once in the constructor. Because it is a bool copy, later edits to the settings
        /// object do not change the detailing column of an existing instance.
        /// </summary>
        private readonly bool isDetailing;

        public WeldTablesAUS(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo,
            SteelAUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider)
            : base(analysisType, cultureInfo)
        {
            im = connectionChecksResourceProvider;
            // The whole settings chain is dereferenced, so a null link anywhere in it throws
            // NullReferenceException during construction.
            isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
        {
            // Fire is tested before fatigue, so if both flags were set the fire layout would win
            // and the fatigue helper would not run.
            if (IsAnalysisTypeFIR)
            {
                // Value bindings use nameof, so renaming an adapter property keeps these bindings
                // in step at compile time.
                RepTabMan.RegCol(new ColNameHead("Item", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Name), scc));
                RepTabMan.RegCol(new ColNameHead("Edge", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.JoinedItemName), scc));
                // The fire layout puts material strength, leg size, throat and length before
                // Loads, whereas the default layout places Loads third.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "uw"), "WeldFuw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Fuw), sc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "w"), "LegSize", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LegSizeStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "t"), "ThroatThicknessWeld", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.DesignedThicknessStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "WeldLength", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Length), plc));
                // Only the fire layout has a temperature column; the default layout has neither
                // this column nor the weld length column.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.FireTemperature), temp));
                RepTabMan.RegCol(new ColNameHead("Loads", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LoadCase), scc));
                // The fire layout labels the unit force w* and its utilization Ut, whereas the
                // default layout uses v* and U for the same bound properties.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("w*", "w"), "WeldUnitForceVw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Fn), flc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;v", "w"), "WeldResVw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Rnd), flc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "Utilization", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.UnityCheckStress), chc));
                RepTabMan.RegCol(new ColNameHead("Status", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.CheckStatus), csc));
            }
            else if (IsAnalysisTypeFAT)
            {
                // The fatigue layout is left entirely to the helper. No detailing or status column
                // is registered in this branch.
                FatigueTablesHelper.RegisterTableColumnsForWelds(RepTabMan, im);
            }
            else
            {
                // Default layout: leg size is registered after throat thickness here, which is the
                // reverse of the fire layout.
                RepTabMan.RegCol(new ColNameHead("Item", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Name), scc));
                RepTabMan.RegCol(new ColNameHead("Edge", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.JoinedItemName), scc));
                RepTabMan.RegCol(new ColNameHead("Loads", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LoadCase), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "uw"), "WeldFuw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Fuw), sc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "t"), "ThroatThicknessWeld", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.DesignedThicknessStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t", "w"), "LegSize", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LegSizeStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("v*", "w"), "WeldUnitForceVw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Fn), flc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("&#981;v", "w"), "WeldResVw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Rnd), flc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("U", "t"), "Utilization", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.UnityCheckStress), chc));
                // Unlike the other columns, this one goes through RegBaseCol and carries the
                // detailing flag from the steel settings. What the flag does with the column is
                // decided inside RegBaseCol.
                RepTabMan.RegBaseCol(new ColNameHead("Detailing", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.IsDetailingStatusForReportOK), bYNc), isDetailing);
                RepTabMan.RegCol(new ColNameHead("Status", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.CheckStatus), csc));
            }

            // The manager is returned with columns only; rows are not filled here.
            return RepTabMan;
        }
    }
}
