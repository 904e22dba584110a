using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using SyneLin.WsLibCssService;
using TabAISC = PrideZa.Connections.Report.Tables.AISC;
using TabAUS = PrideZa.Connections.Report.Tables.AUS;
using TabCAN = PrideZa.Connections.Report.Tables.CAN;
using TabCHN = PrideZa.Connections.Report.Tables.CHN;
using TabCommon = PrideZa.Connections.Report.Tables.Common;
using TabEN = PrideZa.Connections.Report.Tables.EN;
using TabHK = PrideZa.Connections.Report.Tables.HK;
using TabIS = PrideZa.Connections.Report.Tables.IS;
using TabSNIP = PrideZa.Connections.Report.Tables.SNIP;

namespace PrideZa.Connections.Report.Tables
{
	/// <summary>
	/// Gives the report sections the check tables of the connection's design code: each request makes
	/// the code's table class and registers its columns. A table kind the code has no table for gives
	/// null, which the sections take as "no table". The design codes are those of CodeObjFactory.
	/// </summary>
	public class TableManagerProvider : ITableManagerProvider
	{
		private readonly CodeType designCode;
		private readonly ConnectionHeaderData.AnalysisCheckType analysisType;
		private readonly ISteelSettingsProvider steelSettingsProvider;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
		private readonly IExplanationsResourceProvider explanationsResourceProvider;
		private readonly CultureInfo cultureInfo;
		private readonly ICodeReferenceProvider codeReferenceProvider;
		private readonly ICodeEditionData codeEditionData;
		private readonly ResourceManager codeReferenceManager;
		private readonly IAnchorageViewFactory anchorageViewFactory;

		public TableManagerProvider(CodeType designCode, ConnectionHeaderData.AnalysisCheckType analysisType, ISteelSettingsProvider steelSettingsProvider,
			IConnectionChecksResourceProvider connectionChecksResourceProvider, IExplanationsResourceProvider explanationsResourceProvider, CultureInfo cultureInfo,
			ICodeReferenceProvider codeReferenceProvider, ICodeEditionData codeEditionData, ResourceManager codeReferenceManager)
		{
			this.designCode = designCode;
			this.analysisType = analysisType;
			this.steelSettingsProvider = steelSettingsProvider;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.explanationsResourceProvider = explanationsResourceProvider;
			this.cultureInfo = cultureInfo;
			this.codeReferenceProvider = codeReferenceProvider;
			this.codeEditionData = codeEditionData;
			this.codeReferenceManager = codeReferenceManager;
			this.anchorageViewFactory = new AnchorageViewFactory(designCode, codeEditionData);
		}

		private bool IsEN => designCode == CodeType.EN1993_18_2005 || designCode == CodeType.EN1993_NA_UK;

		private T Steel<T>() => steelSettingsProvider.Get<T>();

		public ReportTableManager GetAnchors(IList<BoltCheckResData> anchorResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderAnchors tables = designCode switch
			{
				_ when IsEN => new TabEN.AnchorTablesEN(at, ci, Steel<SteelEN>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.AISC360_10 => new TabAISC.AnchorTablesAISC(at, ci, Steel<SteelUS>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.CAN3_S16_01 => new TabCAN.AnchorTablesCAN(at, ci, Steel<SteelCAN>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.AS4100 => new TabAUS.AnchorTablesAUS(at, ci, Steel<SteelAUS>(), rp, codeReferenceManager, anchorageViewFactory),
				CodeType.SNIP => new TabSNIP.AnchorTablesSNIP(at, ci, Steel<SteelRU>(), rp, codeReferenceManager, anchorageViewFactory),
				CodeType.GB_50017_2003 => new TabCHN.AnchorTablesCHN(at, ci, rp, codeReferenceManager, anchorageViewFactory),
				CodeType.Is800_2007 => new TabIS.AnchorTablesIS(at, ci, rp, codeReferenceManager, anchorageViewFactory),
				CodeType.HKSG_60_2004 => new TabHK.AnchorTablesHK(at, ci, rp),
				_ => null,
			};
			return tables?.GetAnchors(anchorResults);
		}

		public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorInCompressionResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderAnchorsInCompression tables = designCode switch
			{
				_ when IsEN => new TabEN.AnchorInCompressionTablesEN(at, ci, Steel<SteelEN>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.AISC360_10 => new TabAISC.AnchorInCompressionTablesAISC(at, ci, Steel<SteelUS>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.CAN3_S16_01 => new TabCAN.AnchorInCompressionTablesCAN(at, ci, Steel<SteelCAN>(), rp, codeReferenceProvider, anchorageViewFactory),
				CodeType.AS4100 => new TabAUS.AnchorInCompressionTablesAUS(at, ci, Steel<SteelAUS>(), rp, codeReferenceManager, anchorageViewFactory),
				CodeType.SNIP => new TabSNIP.AnchorInCompressionTablesSNIP(at, ci, Steel<SteelRU>(), rp, codeReferenceManager, anchorageViewFactory),
				CodeType.GB_50017_2003 => new TabCHN.AnchorInCompressionTablesCHN(at, ci, rp, codeReferenceManager, anchorageViewFactory),
				CodeType.Is800_2007 => new TabIS.AnchorInCompressionTablesIS(at, ci, rp, codeReferenceManager, anchorageViewFactory),
				CodeType.HKSG_60_2004 => new TabHK.AnchorInCompressionTablesHK(at, ci, rp),
				_ => null,
			};
			return tables?.GetAnchorsInCompression(anchorInCompressionResults);
		}

		public ReportTableManager GetBasePlatesShear(IList<BasePlateShearCheckResData> basePlateShearResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderBasePlatesShear tables = designCode switch
			{
				_ when IsEN => new TabEN.BasePlateShearTablesEN(at, ci, rp, explanationsResourceProvider),
				CodeType.AISC360_10 => new TabAISC.BasePlateShearTablesAISC(at, ci, rp, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.BasePlateShearTablesCAN(at, ci, rp),
				CodeType.AS4100 => new TabAUS.BasePlateShearTablesAUS(at, ci, rp),
				CodeType.SNIP => new TabSNIP.BasePlateShearTablesSNIP(at, ci, rp),
				_ => null,
			};
			return tables?.GetBasePlatesShear(basePlateShearResults);
		}

		public ReportTableManager GetBolts()
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderBolts tables = designCode switch
			{
				_ when IsEN => new TabEN.BoltTablesEN(at, ci, Steel<SteelEN>(), rp),
				CodeType.AISC360_10 => new TabAISC.BoltTablesAISC(at, ci, Steel<SteelUS>(), rp, codeReferenceProvider, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.BoltTablesCAN(at, ci, Steel<SteelCAN>(), rp),
				CodeType.AS4100 => new TabAUS.BoltTablesAUS(at, ci, Steel<SteelAUS>(), rp),
				CodeType.SNIP => new TabSNIP.BoltTablesSNIP(at, ci, Steel<SteelRU>(), rp),
				CodeType.GB_50017_2003 => new TabCHN.BoltTablesCHN(at, ci, Steel<SteelCHN>(), rp),
				CodeType.Is800_2007 => new TabIS.BoltTablesIS(at, ci, Steel<SteelIND>(), rp, codeReferenceManager),
				CodeType.HKSG_60_2004 => new TabHK.BoltTablesHK(at, ci, Steel<SteelHKG>(), rp),
				_ => null,
			};
			return tables?.GetBolts();
		}

		public ReportTableManager GetBuckling() => new TabCommon.BucklingTables(analysisType, cultureInfo, connectionChecksResourceProvider).GetBuckling();

		public ReportTableManager GetConcreteBlocks(IList<ConcreteBlockCheckResData> concreteBlockResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderConcreteBlocks tables = designCode switch
			{
				_ when IsEN => new TabEN.ConcreteBlockTablesEN(at, ci, rp),
				CodeType.AISC360_10 => new TabAISC.ConcreteBlockTablesAISC(at, ci, rp, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.ConcreteBlockTablesCAN(at, ci, rp),
				CodeType.AS4100 => new TabAUS.ConcreteBlockTablesAUS(at, ci, rp),
				CodeType.SNIP => new TabSNIP.ConcreteBlockTablesSNIP(at, ci, rp),
				CodeType.GB_50017_2003 => new TabCHN.ConcreteBlockTablesCHN(at, ci, rp, explanationsResourceProvider),
				CodeType.Is800_2007 => new TabIS.ConcreteBlockTablesIS(at, ci, rp),
				CodeType.HKSG_60_2004 => new TabHK.ConcreteBlockTablesHK(at, ci, rp),
				_ => null,
			};
			return tables?.GetConcreteBlocks(concreteBlockResults);
		}

		private ITableManagerProviderFatigue Fatigue() => designCode == CodeType.AISC360_10
			? new TabAISC.FatigueTablesAISC(analysisType, cultureInfo, connectionChecksResourceProvider)
			: new TabCommon.FatigueTables(analysisType, cultureInfo, connectionChecksResourceProvider);

		public ReportTableManager GetFatigueSections() => Fatigue().GetFatigueSections();

		public ReportTableManager GetFatigueWeldSections() => Fatigue().GetFatigueWeldSections();

		public ReportTableManager GetPins(IList<PinCheckResData> pinResults) => IsEN
			? new TabEN.PinTablesEN(analysisType, cultureInfo, Steel<SteelEN>(), connectionChecksResourceProvider, explanationsResourceProvider).GetPins(pinResults)
			: null;

		public ReportTableManager GetPlates(IList<PlateCheckResData> plateResults, IList<PlateCheckResData> designDataResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderPlates tables = designCode switch
			{
				_ when IsEN => new TabEN.PlateTablesEN(at, ci, rp),
				CodeType.AISC360_10 => new TabAISC.PlateTablesAISC(at, ci, rp, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.PlateTablesCAN(at, ci, rp),
				CodeType.AS4100 => new TabAUS.PlateTablesAUS(at, ci, rp),
				CodeType.SNIP => new TabSNIP.PlateTablesSNIP(at, ci, rp),
				CodeType.GB_50017_2003 => new TabCHN.PlateTablesCHN(at, ci, rp),
				CodeType.Is800_2007 => new TabIS.PlateTablesIS(at, ci, rp),
				CodeType.HKSG_60_2004 => new TabHK.PlateTablesHK(at, ci, rp),
				_ => null,
			};
			return tables?.GetPlates(plateResults, designDataResults);
		}

		public ReportTableManager GetPlatesLocalDeformation() =>
			new TabCommon.PlateLocalDeformationTables(analysisType, cultureInfo, connectionChecksResourceProvider).GetPlatesLocalDeformation();

		public ReportTableManager GetPreloadedBolts()
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderPreloadedBolts tables = designCode switch
			{
				_ when IsEN => new TabEN.PreloadedBoltTablesEN(at, ci, Steel<SteelEN>(), rp),
				CodeType.AISC360_10 => new TabAISC.PreloadedBoltTablesAISC(at, ci, Steel<SteelUS>(), rp, codeReferenceProvider, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.PreloadedBoltTablesCAN(at, ci, Steel<SteelCAN>(), rp),
				CodeType.AS4100 => new TabAUS.PreloadedBoltTablesAUS(at, ci, Steel<SteelAUS>(), rp),
				CodeType.SNIP => new TabSNIP.PreloadedBoltTablesSNIP(at, ci, Steel<SteelRU>(), rp),
				CodeType.GB_50017_2003 => new TabCHN.PreloadedBoltTablesCHN(at, ci, Steel<SteelCHN>(), rp),
				CodeType.Is800_2007 => new TabIS.PreloadedBoltTablesIS(at, ci, Steel<SteelIND>(), rp, codeReferenceManager),
				CodeType.HKSG_60_2004 => new TabHK.PreloadedBoltTablesHK(at, ci, Steel<SteelHKG>(), rp),
				_ => null,
			};
			return tables?.GetPreloadedBolts();
		}

		public ReportTableManager GetSummary() => new TabCommon.SummaryTables(analysisType, cultureInfo, connectionChecksResourceProvider).GetSummary();

		public ReportTableManager GetTimberBolts() => new TabCommon.TimberBoltTables(analysisType, cultureInfo, connectionChecksResourceProvider).GetTimberBolts();

		public ReportTableManager GetWelds(IList<WeldCheckResDataAdapter> designDataResults)
		{
			var at = analysisType; var ci = cultureInfo; var rp = connectionChecksResourceProvider;
			ITableManagerProviderWelds tables = designCode switch
			{
				_ when IsEN => new TabEN.WeldTablesEN(at, ci, Steel<SteelEN>(), rp),
				CodeType.AISC360_10 => new TabEN.WeldTablesAISC(at, ci, Steel<SteelUS>(), rp, codeReferenceProvider, codeEditionData),
				CodeType.CAN3_S16_01 => new TabCAN.WeldTablesCAN(at, ci, Steel<SteelCAN>(), rp),
				CodeType.AS4100 => new TabAUS.WeldTablesAUS(at, ci, Steel<SteelAUS>(), rp),
				CodeType.SNIP => new TabSNIP.WeldTablesSNIP(at, ci, Steel<SteelRU>(), rp, explanationsResourceProvider),
				CodeType.GB_50017_2003 => new TabCHN.WeldTablesCHN(at, ci, Steel<SteelCHN>(), rp, explanationsResourceProvider),
				CodeType.Is800_2007 => new TabIS.WeldTablesIS(at, ci, Steel<SteelIND>(), rp),
				CodeType.HKSG_60_2004 => new TabHK.WeldTablesHK(at, ci, Steel<SteelHKG>(), rp),
				_ => null,
			};
			return tables?.GetWelds(designDataResults);
		}
	}
}
