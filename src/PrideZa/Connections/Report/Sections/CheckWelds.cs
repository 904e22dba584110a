using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Extensions;
using PrideZa.Connections.Report.Formulas;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tables;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections
{
	/// <summary>
	/// Report section for weld checks: the main table, the design data of each weld material,
	/// explanations and formulas, as the other check sections write theirs.
	/// </summary>
	public class CheckWelds : IReportSection
	{
		private readonly CultureInfo cultureInfo;
		private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
		private readonly CheckResultsData results;
		private readonly ReportSetupData reportSetupData;
		private readonly ICodeObjFactory codeObjFactory;
		private readonly ITableManagerProvider tableManagerProvider;
		private readonly ISymbolExplanationCollector symbolExplanationCollector;
		private readonly IList<SimpleTable> printedTables;

		public CheckWelds(
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CheckResultsData results,
			ConnectionHeaderData.AnalysisCheckType analysisType,
			ReportSetupData reportSetupData,
			ICodeObjFactory codeObjFactory,
			ITableManagerProvider tableManagerProvider,
			ISymbolExplanationCollector symbolExplanationCollector)
		{
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.results = results;
			this.reportSetupData = reportSetupData;
			this.codeObjFactory = codeObjFactory;
			this.tableManagerProvider = tableManagerProvider;
			this.symbolExplanationCollector = symbolExplanationCollector;
			printedTables = new List<SimpleTable>();
		}

		public Task<string> BuildAsync(CancellationToken cancellationToken)
		{
			var welds = this.results?.Welds?.Values.ToList();
			if (welds == null || welds.Count == 0)
			{
				return Task.FromResult(string.Empty);
			}

			var adapters = welds.Select(w => new WeldCheckResDataAdapter(w, cultureInfo)).ToList();
			var designDataResults = adapters.GroupBy(w => w.MaterialName).Select(g => g.First()).ToList();

			ReportTableManager reportTableManager = tableManagerProvider.GetWelds(designDataResults);
			if (reportTableManager == null)
			{
				return Task.FromResult(string.Empty);
			}

			var stringBuilder = new StringBuilder();

			AddMainTable(stringBuilder, reportTableManager, adapters);
			AddDesignDataTable(stringBuilder, reportTableManager, designDataResults);

			if (this.reportSetupData.IsExplanationTableSeparated())
			{
				AddExplanations(stringBuilder);
			}

			AddFormulas(stringBuilder, welds);

			symbolExplanationCollector.Add(printedTables);

			return Task.FromResult(stringBuilder.ToString());
		}

		private void AddMainTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<WeldCheckResDataAdapter> currentResults)
		{
			string mainTableTitle = this.connectionChecksResourceProvider.GetString("Welds");
			const string mainTableId = "WeldsMainTable";
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, mainTableTitle, mainTableId));

			var simpleTable = new SimpleTable(currentResults, reportTableManager.GetMainTableColumnDefinitions())
			{
				UseAlternatingRowBackground = false
			};
			stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, cultureInfo));

			printedTables.Add(simpleTable);
		}

		private void AddDesignDataTable(StringBuilder stringBuilder, ReportTableManager reportTableManager, IList<WeldCheckResDataAdapter> designDataResults)
		{
			if (!reportTableManager.IsAnyDesignTableData())
			{
				return;
			}

			string title = this.connectionChecksResourceProvider.GetString("DesignData");
			const string designDataTableId = "WeldsDesignDataTable";
			stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, designDataTableId));

			var simpleTable = new SimpleTable(designDataResults, reportTableManager.GetDesignDataTableColumnDefinitions(), new Dictionary<object, string>())
			{
				UseAlternatingRowBackground = false
			};
			stringBuilder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, cultureInfo));

			printedTables.Add(simpleTable);
		}

		private void AddExplanations(StringBuilder stringBuilder)
		{
			string title = this.connectionChecksResourceProvider.GetString("Explanation");
			const string idString = "WeldsExplanation";
			stringBuilder.Append(
				ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(this.printedTables, title, idString, this.cultureInfo));
		}

		private void AddFormulas(StringBuilder stringBuilder, IList<WeldCheckResData> currentResults)
		{
			IEnumerable<WeldCheckResData> formulaResults = this.reportSetupData.Formulas switch
			{
				ReportSetupData.eFormulas.NoFormulas => [],
				ReportSetupData.eFormulas.ExtremeResultOnly => ChecksHelper.GetExtremeResultAsMaxUnityCheck(currentResults),
				ReportSetupData.eFormulas.AllResults => currentResults.Where(x => x != null),
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(this.reportSetupData.Formulas),
			};

			foreach (WeldCheckResData result in formulaResults)
			{
				string title = string.Format(this.connectionChecksResourceProvider.GetString("DetailResultFor"), result.Name);
				const string id = "WeldsFormulas";
				stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(4, title, id));

				FormulasGenerator fg = this.codeObjFactory.GetFormulasGenerator(ConnOutputType.Weld);
				stringBuilder.Append(fg.GetFormulas(result));
			}
		}
	}
}
