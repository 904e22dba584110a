/*
 * Builds the EN pin check report table by registering columns for name, grade, loads, shear and
 * bending forces with their resistances, utilizations, detailing and status on the inherited
 * RepTabMan, then returning it. Only the fire analysis type changes this set, by adding a
 * temperature column. A second group of DesignData columns for replaceable pins is added when at
 * least one pin in the passed results is replaceable. Captions come from two providers: check
 * captions for item, grade, loads, utilizations, detailing and status, explanation captions for
 * pin forces and resistances.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PrideZa.Connections.Report.Tables.EN
{
    internal class PinTablesEN : TablesBase, ITableManagerProviderPins
    {
        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly IExplanationsResourceProvider explanationsResourceProvider;
        /// <summary>
        /// Copied from the steel settings at construction and handed to the Detailing column below.
        /// </summary>
        private readonly bool isDetailing;

        public PinTablesEN(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelEN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, IExplanationsResourceProvider explanationsResourceProvider) : base(analysisType, cultureInfo)
        {
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.explanationsResourceProvider = explanationsResourceProvider;
            this.isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
        }

        /// <summary>
        /// The result list is read only to find replaceable pins; LINQ Any throws
        /// ArgumentNullException on a null list and returns false on an empty one, so an empty list
        /// gets no replaceable-pin columns.
        /// </summary>
        public ReportTableManager GetPins(IList<PinCheckResData> pinResults)
        {
            // One replaceable pin is enough to add the replaceable-pin columns: results with P1
            // not replaceable and P2 replaceable give true.
            var hasRep = pinResults.Any(p => p.IsPinReplaceable);

            RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.Name), scc));
            RepTabMan.RegCol(new ColNameHead("GradeCaption", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.PinAssemblyName), scc));
            // Temperature sits between grade and loads, the same slot the bolt fire table uses.
            if (IsAnalysisTypeFIR)
            {
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("θ"), "FireTemperature", connectionChecksResourceProvider), new ColValue("FireTemperature", temp));
            }
            RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Ed"), "PinShearForce", explanationsResourceProvider), new ColValue(nameof(PinCheckResData.PinShearForce), fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Ed"), "PinBendingForce", explanationsResourceProvider), new ColValue(nameof(PinCheckResData.PinBendingForce), mc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "v,Rd"), "PinShearResistance", explanationsResourceProvider), new ColValue(nameof(PinCheckResData.PinShearResistance), fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "b,Rd"), "PinBearingResistance", explanationsResourceProvider), new ColValue(nameof(PinCheckResData.PinBearingResistance), fc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Rd"), "PinBendingResistance", explanationsResourceProvider), new ColValue(nameof(PinCheckResData.PinBendingResistance), mc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.MaxUnityCheckShear), chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "b"), "UtilizationInBending", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.UnityCheckPinBendingDecisive), chc));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "sb"), "UtilizationInShearAndBending", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.UnityCheckPinCombinedShearAndBending), chc));
            // RegBaseCol also takes the detailing flag, so this column is tied to the setting
            // rather than registered like the others.
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
            RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue(nameof(PinCheckResData.CheckStatus), csc));
            if (hasRep)
            {
                // The DesignData table gets its own Item column so that each of its rows carries
                // the pin name.
                RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider, TableType.DesignData), new ColValue(nameof(PinCheckResData.Name), scc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("σ", "h,Ed"), "PinContactBearingStress", explanationsResourceProvider, TableType.DesignData), new ColValue(nameof(PinCheckResData.ContactBearingStress), sc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("f", "h,Rd"), "PinContactBearingResistance", explanationsResourceProvider, TableType.DesignData), new ColValue(nameof(PinCheckResData.ContactBearingResistance), sc));
                // Reuses the PinBearingResistance caption key of the main table, told apart by the
                // ser subscript and bound to the replaceable-pin value instead.
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "b,Rd,ser"), "PinBearingResistance", explanationsResourceProvider, TableType.DesignData), new ColValue(nameof(PinCheckResData.PinReplaceableBearingResistance), fc));
                RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "Rd,ser"), "PinBendingResistance", explanationsResourceProvider, TableType.DesignData), new ColValue(nameof(PinCheckResData.PinReplaceableBendingResistance), mc));
            }
            
            return RepTabMan;
        }
    }
}
