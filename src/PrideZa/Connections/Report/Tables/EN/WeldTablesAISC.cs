/*
 * Builds the weld-check report table for AISC steel settings by registering columns on the
 * inherited table manager and returning it. A fatigue analysis delegates the whole layout to the
 * AISC fatigue helper. Otherwise a common layout is used, with one extra temperature column when
 * the analysis is a fire check, followed by a DesignData table of material and electrode strength.
 * The resistance header text is composed at call time from the steel code edition, so the same
 * class yields different symbols for different editions. Value bindings use nameof on
 * WeldCheckResDataAdapter, keeping them tied to its property names.
 */
using ConModeler.ConnectionPlugIn;
using System.Collections.Generic;
using PrideZa.Connections.Report.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Providers;
using System.Globalization;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.Connections.Report.Tools;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Tables.Common;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;

namespace PrideZa.Connections.Report.Tables.EN
{
    internal class WeldTablesAISC : TablesBase, ITableManagerProviderWelds
    {
        /// <summary>
        /// Resource provider through which every caption key below is resolved.
        /// </summary>
        private IConnectionChecksResourceProvider im;
        private ICodeReferenceProvider _codeReferenceProvider;
        /// <summary>
        /// Its only use is to read the steel edition for the resistance header symbol.
        /// </summary>
        private ICodeEditionData _codeEditionData;
        private readonly bool isDetailing;

        public WeldTablesAISC(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo,
            SteelUS steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, ICodeEditionData codeEditionData)
            : base(analysisType, cultureInfo)
        {
            im = connectionChecksResourceProvider;
            _codeReferenceProvider = codeReferenceProvider;
            _codeEditionData = codeEditionData;
            // Copied as a bool, so the detailing column follows the settings as they were at
            // construction.
            isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
        {
            // Fatigue is tested first and fire only inside the else branch, so fatigue wins if
            // both flags are set.
            if (IsAnalysisTypeFAT)
            {
                FatigueTablesHelper.RegisterTableColumnsForWeldsAisc(RepTabMan, im);
            }
            else
            {
                RepTabMan.RegCol(new ColNameHead("Item", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Name), scc));
                RepTabMan.RegCol(new ColNameHead("Edge", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.JoinedItemName), scc));
                // Material name is shown twice: under the "Xu" caption here and again under
                // "MaterialCaption" in the design-data table.
                RepTabMan.RegCol(new ColNameHead("Xu", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.MaterialName), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("t","w"), "ThroatThicknessWeld", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.DesignedThicknessStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("w"), "LegSizeCaptionTT", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LegSizeStr), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L"), "WeldLength", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Length), plc));
                // Two lengths are bound: the full weld length and the element length.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("L", "c"), "WeldLengthElem", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LengthElem), plc));

                // The temperature column is inserted between the lengths and Loads only for fire
                // checks, so column positions after it shift by one in that case.
                if (this.IsAnalysisTypeFIR)
                {
                    RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.FireTemperature), temp));
                }

                RepTabMan.RegCol(new ColNameHead("Loads", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.LoadCase), scc));

                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "n"), "WeldForceElem", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Fn), fc));
                // The symbol is built by wrapping the subscripted R-n text according to the steel
                // edition, and it becomes the header text for the resistance column.
                string codeResistance = ConnReportHelper.GetAmericanSubcodeResistanceString(ProtocolHelpers.WriteSubscriptValue("R", "n"), _codeEditionData.SteelEdition);
                // This header also carries the steel code reference for weld resistance, passed
                // before the resource provider.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol(codeResistance), "WeldResistanceAISC", _codeReferenceProvider.GetSteel(ReferenceSteel.WeldResistanceAISC), im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.Rnd), fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut"), "Utilization", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.UnityCheckStress), chc));
                // The second utilization is bound to PlasticCapacity, not to a stress-based check.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "c"), "Utcw", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.PlasticCapacity), chc));
                RepTabMan.RegBaseCol(new ColNameHead("Detailing", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.IsDetailingStatusForReportOK), bYNc), isDetailing);
                RepTabMan.RegCol(new ColNameHead("Status", im, TableType.MainTable), new ColValue(nameof(WeldCheckResDataAdapter.CheckStatus), csc));

                // Design-data columns start here; the electrode strength below is the only other
                // one.
                RepTabMan.RegCol(new ColNameHead("MaterialCaption", im, TableType.DesignData), new ColValue(nameof(WeldCheckResDataAdapter.MaterialName), scc));

                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "exx"), "WeldStrengthElectrode", im, TableType.DesignData), new ColValue(nameof(WeldCheckResDataAdapter.Fexx), sc));
            }

            // Same manager instance returned for both branches.
            return RepTabMan;
        }
    }
}
