/*
 * Turns each input check into a row of description and status, and lays the rows out as a wide
 * description column and a centered status column. The base class calls PrepareResults and then
 * GetTableColumnDefinitions from GenerateTable, which writes a level 3 header and the table into
 * the shared builder.
 */
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Collections.Generic;

#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionTableGenerator
{
	/// <summary>
	/// Builds the input check table of description and pass or fail status.
	/// </summary>
	internal class PrequalifiedConnectionTableGeneratorInputChecks : PrequalifiedConnectionTableGeneratorBase
	{
		private readonly IEnumerable<IPrequalifiedConnectionInputCheck> inputChecks;
		/// <summary>
		/// PrepareResults returns this list itself, not a copy, so the table's rows are exactly its
		/// contents.
		/// </summary>
		private readonly List<PrequalifiedConnectionReportItemInputChecks> reportItems = new();

		public PrequalifiedConnectionTableGeneratorInputChecks(
			IEnumerable<IPrequalifiedConnectionInputCheck> inputChecks,
			StringBuilder sb,
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			string tableTitle) : base(sb, cultureInfo, connectionChecksResourceProvider, tableTitle)
		{
			// The checks are only enumerated when PrepareResults runs. An empty sequence would
			// give a table with no rows, though AppendReportData only builds this generator when
			// there are input checks.
			this.inputChecks = inputChecks;
		}

		internal override IEnumerable<object> PrepareResults()
		{
			// Appends to reportItems without clearing it, so repeated calls accumulate rows.
			foreach (IPrequalifiedConnectionInputCheck check in inputChecks)
			{
				reportItems.Add(new PrequalifiedConnectionReportItemInputChecks
				{
					Description = check.Description,
					CheckStatus = check.CheckStatus
				});
			}
			return reportItems;
		}

		internal override IEnumerable<TableColumnDefinition> GetTableColumnDefinitions()
		{
			// The description column is fixed at 500 wide and uses scc. The status column keeps
			// the default width, is centered and uses csc.
			return
			[
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemInputChecks.Description), connectionChecksResourceProvider.GetString("Description"), scc) { Width = new GridLength(500) },
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemInputChecks.CheckStatus), connectionChecksResourceProvider.GetString("Status"), csc)
				{
					HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
				}
			];
		}
	}
}
