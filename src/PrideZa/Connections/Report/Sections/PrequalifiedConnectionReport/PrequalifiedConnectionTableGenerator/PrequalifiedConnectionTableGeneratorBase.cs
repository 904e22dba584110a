/*
 * Base for the prequalified-connection check tables. A subclass supplies the row objects and the
 * column definitions. GenerateTable writes a level-3 header with the stored title, builds a
 * SimpleTable from those rows and definitions, and appends its text to the StringBuilder using the
 * stored culture. The constructor only stores references, so the builder and the resource provider
 * are the caller's own instances.
 */
using CI.Common.UnitConverters;
using SyneLin.WsBase.Converters;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionTableGenerator
{
	internal abstract class PrequalifiedConnectionTableGeneratorBase
	{
		protected readonly StringBuilder sb;
		protected readonly CultureInfo cultureInfo;
		protected readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
		private readonly string tableTitle;
		/// <summary>
		/// One converter for text cells and one for status cells, exposed to subclasses for their
		/// column definitions.
		/// </summary>
		protected SpecialCharactersConverter scc = new();
		protected CheckStatusConverter csc = new();

		public PrequalifiedConnectionTableGeneratorBase(
			StringBuilder sb,
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			string tableTitle)
		{
			this.sb = sb;
			this.cultureInfo = cultureInfo;
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.tableTitle = tableTitle;
		}

		internal void GenerateTable()
		{
			string tableReference = "PrequalifiedConnectionTable";
			sb.Append(ProtocolHelpers.WriteChapterHeader(3, tableTitle, tableReference));

			IEnumerable<object> items = PrepareResults();
			IEnumerable<TableColumnDefinition> definitions = GetTableColumnDefinitions();
			SimpleTable table = new(items, definitions);

			sb.Append(ProtocolHelpers.WriteSimpleTable(table, cultureInfo));
		}

		internal abstract IEnumerable<object> PrepareResults();
		internal abstract IEnumerable<TableColumnDefinition> GetTableColumnDefinitions();
	}
}
