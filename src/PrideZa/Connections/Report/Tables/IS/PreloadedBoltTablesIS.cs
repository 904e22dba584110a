/*
 * Defines the IS preloaded-bolt report table: GetPreloadedBolts registers main-table columns
 * (forces, utilizations, interaction, detailing and status) and design-data columns (grade,
 * resistances, friction coefficient, preload) on the inherited RepTabMan and returns it. The
 * detailing flag is read from the steel settings once at construction, while the code reference
 * manager is checked only when the table is built. Unlike the weld and anchor tables, no branch on
 * analysis type is taken here.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Providers;

using System;
using System.Globalization;
using System.Resources;

using PrideZa.Connections.Report.Helpers;


namespace PrideZa.Connections.Report.Tables.IS
{
	internal class PreloadedBoltTablesIS : TablesBase, ITableManagerProviderPreloadedBolts
	{
        private IConnectionChecksResourceProvider connectionChecksResourceProvider;

        /// <summary>
        /// Source for code-reference text on three columns (tension-shear interaction, tension
        /// resistance and shear resistance); it may be null at construction, but GetPreloadedBolts
        /// rejects null.
        /// </summary>
        private ResourceManager codeReferenceManager;
		/// <summary>
		/// Captured once in the constructor as a plain bool, so later changes to the settings
		/// object do not reach tables built afterwards.
		/// </summary>
		readonly bool isDetailing;

		public PreloadedBoltTablesIS(ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, 
            SteelIND steelSettings,
            IConnectionChecksResourceProvider connectionChecksResourceProvider, ResourceManager codeReferenceManager) : base(analysisType, cultureInfo)
		{
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.codeReferenceManager = codeReferenceManager;
			// steelSettings and each object along this property chain must be non-null, otherwise
			// the constructor throws NullReferenceException.
			isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		public ReportTableManager GetPreloadedBolts()
		{

            // Checked before any column is registered, so a null manager throws
            // ArgumentNullException and this call adds nothing to RepTabMan.
            if (codeReferenceManager == null) throw new ArgumentNullException(nameof(codeReferenceManager));

            // Item
            RepTabMan.RegCol(new ColNameHead(Locks.LblItem, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.Name, FormatCurrentCulture));
            RepTabMan.RegCol(new ColNameHead(Locks.TPrimBoltLoadCase, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.LoadCase, FormatCurrentCulture));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "f"), "FactTensForceIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltTensionForce, FormatTwoDec));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "sf"), "FactShearForceIS", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.BoltShearForce, FormatTwoDec));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "t"), "UtilizationTens", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.UnityCheckTension, FormatCheck));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "UtilizationShear", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.UnityCheckShear, FormatCheck));
            // This overload also takes the code reference manager, a reference key and an empty
            // argument array; the two resistance columns in the design data follow the same
            // pattern with their own keys.
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts"), "UtilizationTensShearIS", codeReferenceManager, "PreBoltInterTensShear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.InteractionTensionShear, FormatCheck));
            // RegBaseCol receives the detailing flag captured at construction as its last
            // argument, tying this column to the detailing setting, while the status column after
            // it is registered unconditionally.
            RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.IsDetailingStatusForReportOK, BoolConverter.YNc), isDetailing);
            RepTabMan.RegCol(new ColNameHead(Locks.LblStatus, connectionChecksResourceProvider, TableType.MainTable), new ColValue(FPN.CheckStatus, CheckStatusConverter));


            // design data
            RepTabMan.RegCol(new ColNameHead(Locks.TPrimLBlGradeCaption, connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.BoltAssemblyName, FormatCurrentCulture));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("T", "df"), "BoltTensionResistanceIS", codeReferenceManager, "PreBoltTension", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.BoltTensionResistance, FormatTwoDec));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("μ"), "FrictionCoefficientPboltIS", connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.SlipResistanceCoeff, FormatThreeDec));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("F", "0"), "PreloadedForceIS", connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.BoltPreloadedForce, FormatTwoDec));
            RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "dsf"), "BoltShearResistanceIS", codeReferenceManager, "PreBoltShear", Array.Empty<string>(), connectionChecksResourceProvider, TableType.DesignData), new ColValue(FPN.BoltShearResistance, FormatTwoDec));

            return RepTabMan;
		}
	}
}
