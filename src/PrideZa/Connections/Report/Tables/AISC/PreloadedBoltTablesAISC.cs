/*
 * Builds the report table layout for preloaded bolt checks under the AISC code. The constructor
 * stores resource, code-reference and code-edition providers and reads the detailing flag from the
 * US steel settings. GetPreloadedBolts then registers columns on the inherited RepTabMan and
 * returns it. Each column pairs a header, localized through the resource provider and sometimes
 * tied to a code reference, with a value bound by name to a BoltCheckResData property and a
 * formatter. Each column is assigned either to the main table or to the design data table.
 */
using System;
using ConCheck.ConCheckCommon.Solvers.Result.AnalysisModel;
using ConCheck.ConCheckResultStructure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Localization;
using SyneLin.Connections.Model;
using PrideZa.BimApi;
using PrideZa.ConnectionCheck;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.CheckMethods.Solvers.Result.AnalysisModel.AISC;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using PrideZa.Translator;
using static PrideZa.Connections.Report.Tools.ConnReportHelper;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Tools;
using BoltsByNameResult = ConModeler.ConnectionPlugIn.BoltCheckResData;
using PreloadedBolts2D = ConModeler.ConnectionPlugIn.BoltCheckResData;
using Resources = PrideZa.Connections.Report.Properties.ConnectionChecksHtmlResources;

namespace PrideZa.Connections.Report.Tables.AISC
{
	internal class PreloadedBoltTablesAISC : TablesBase, ITableManagerProviderPreloadedBolts
	{
		/// <summary>
		/// Read once in the constructor and passed to RegBaseCol as the flag for the detailing
		/// column.
		/// </summary>
		private readonly bool isDetailing;

		/// <summary>
		/// Access to resources
		/// </summary>
		private IConnectionChecksResourceProvider _connectionChecksResourceProvider;

		private ICodeReferenceProvider _codeReferenceProvider;
		private ICodeEditionData _codeEditionData;

		public PreloadedBoltTablesAISC(
			ConnectionHeaderData.AnalysisCheckType analysisType,
			System.Globalization.CultureInfo cultureInfo,
			SteelUS steelSettings,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			ICodeReferenceProvider codeReferenceProvider,
			ICodeEditionData codeEditionData)
			: base(analysisType, cultureInfo)
		{
			_connectionChecksResourceProvider = connectionChecksResourceProvider;
			_codeReferenceProvider = codeReferenceProvider;
			_codeEditionData = codeEditionData;
			isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		/// <summary>
		/// Registers the columns on the inherited RepTabMan and returns that same instance rather
		/// than a new manager.
		/// </summary>
		public ReportTableManager GetPreloadedBolts()
		{
			// header string for column with tension resistance
			var columnShearResistanceString = ConnReportHelper
				.GetAmericanSubcodeResistanceString($"{ProtocolHelpers.WriteSubscriptValue("R","n,"+Resources.Tension.ToLower())}", _codeEditionData.SteelEdition);

			// Both header strings are built before any column is registered: the tension one feeds
			// the design data table and the slip one the main table. Each is a subscripted R
			// symbol passed through a helper that takes the steel code edition.
			var columnSlipResistanceString = ConnReportHelper
				.GetAmericanSubcodeResistanceString($"{ProtocolHelpers.WriteSubscriptValue("R", "n," + Resources.Slip.ToLower())}", _codeEditionData.SteelEdition);

			#region Main Table
			// BoltsByNameResult and PreloadedBolts2D are both aliases of BoltCheckResData, so
			// every nameof here names a property of that one result type.
			RepTabMan.RegCol(
				new ColNameHead(nameof(Resources.Item), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.Name), scc)
			);
			RepTabMan.RegCol(
				new ColNameHead(nameof(Resources.GradeCaption), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.BoltAssemblyName), scc)
			);
			RepTabMan.RegCol(
				new ColNameHead(nameof(Resources.Loads), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.LoadCase), scc)
			);
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("F", "t"), nameof(Resources.BoltTensionForce), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.BoltTensionForce), fc)
			);
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("V"), nameof(Resources.BoltShearForcePre), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.BoltShearForce), fc)
			);
			// The slip resistance header carries the slip code reference, while its values come
			// from the BoltShearResistance property.
			RepTabMan.RegCol(
				new ColValHead(
					new HeaderSymbol(columnSlipResistanceString),
					nameof(Resources.BoltSlipResistanceAISC),
					_codeReferenceProvider.GetSteel(ReferenceSteel.eTableVIV24Slip),
					_connectionChecksResourceProvider,
					TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.BoltShearResistance), fc)
			);
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "t"), nameof(Resources.UtilizationTens), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.UnityCheckTension), chc)
			);
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("Ut", "s"), nameof(Resources.UtilizationShear), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.UnityCheckShear), chc)
			);
			// Unlike the other columns, this one goes through RegBaseCol with isDetailing and
			// shows IsDetailingStatusForReportOK with the YesNo formatter.
			RepTabMan.RegBaseCol(
				new ColNameHead(nameof(Resources.Detailing), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(PreloadedBolts2D.IsDetailingStatusForReportOK), YesNo),
				isDetailing);
			RepTabMan.RegCol(
				new ColNameHead(nameof(Resources.Status), _connectionChecksResourceProvider, TableType.MainTable),
				new ColValue(nameof(BoltsByNameResult.CheckStatus), csc)
			);
			#endregion

			#region Design Data Table
			// From here on, columns are registered with TableType.DesignData; the grade column
			// appears in both tables.
			RepTabMan.RegCol(
				new ColNameHead(nameof(Resources.GradeCaption), _connectionChecksResourceProvider, TableType.DesignData),
				new ColValue(nameof(BoltsByNameResult.BoltAssemblyName), scc)
			);
			// Uses columnShearResistanceString, which despite its name holds the tension
			// resistance symbol built above.
			RepTabMan.RegCol(
				new ColValHead(
					new HeaderSymbol(columnShearResistanceString),
					nameof(Resources.BoltTensionResistanceAISC),
					_codeReferenceProvider.GetSteel(ReferenceSteel.eTableVIV24Tension),
					_connectionChecksResourceProvider,
					TableType.DesignData),
				new ColValue(nameof(BoltsByNameResult.BoltTensionResistance), fc)
			);
			// The friction coefficient μ is read from SlipResistanceCoeff.
			RepTabMan.RegCol(
				new ColValHead(new HeaderSymbol("μ"), nameof(Resources.FrictionCoefficientPbolt), _connectionChecksResourceProvider, TableType.DesignData),
				new ColValue(nameof(BoltsByNameResult.SlipResistanceCoeff), cc)
			);
			#endregion

			return RepTabMan;
		}
	}
}
