/*
 * Base for the cost-estimation tables. A subclass supplies the row objects, the column
 * definitions, the title and the name. GenerateTable writes a level-3 header followed by a
 * SimpleTable built from them into the caller's StringBuilder, formatting with the culture held in
 * reportData.
 */
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Text;
using System.Collections.Generic;

#nullable enable
namespace PrideZa.Connections.Report.Sections.CostEstimationReport.CostEstimationTableGenerators
{
	internal abstract class CostEstimationTableGeneratorBase
	{
		protected readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

		internal abstract IEnumerable<object> PrepareCostResults();
		internal abstract IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions();
		protected abstract string TableTitle { get; }
		protected abstract string TableName { get; }
		public CostEstimationReportData reportData { get; set; }

		protected CostEstimationTableGeneratorBase(
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			CostEstimationReportData reportData)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.reportData = reportData;
		}

		public void SetConvertorsData(
			CostEstimationReportData reportData)
		{
			this.reportData = reportData;
		}

		internal void GenerateTable(StringBuilder sb)
		{
			// TableName makes each anchor distinct, so a TableName of "Steel" gives
			// "CostEstimationTable_Steel".
			string tableReference = "CostEstimationTable_" + TableName;

			sb.AppendLine(ProtocolHelpers.WriteChapterHeader(3, TableTitle, tableReference));

			IEnumerable<object> items = PrepareCostResults();
			IEnumerable<TableColumnDefinition> definitions = GetCostTableColumnDefinitions();
			SimpleTable table = new(items, definitions);

			// Formats with whichever reportData was set most recently, by the constructor or by
			// SetConvertorsData.
			string tableText = ProtocolHelpers.WriteSimpleTable(table, reportData.CultureInfo);
			sb.AppendLine(tableText);
		}
	}
}
