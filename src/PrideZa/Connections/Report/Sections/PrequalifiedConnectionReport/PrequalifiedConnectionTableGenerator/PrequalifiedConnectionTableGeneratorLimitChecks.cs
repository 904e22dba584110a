/*
 * Turns limit-check results into report rows, a table and a numbered reference list.
 * PrepareResults numbers each distinct standard in order of first appearance, builds one row per
 * check with its short label and chapter, and keeps the rows in a field. AddReferences reads those
 * rows after GenerateTable has run. It lists each short label with its full standard name under a
 * level-4 header.
 */
using System.Linq;
using System;
using PrideZa.ConnectionChecks.Service.PrequalifiedConnections;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionReportItems;
using PrideZa.ReportTools;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

#nullable enable
namespace PrideZa.Connections.Report.Sections.PrequalifiedConnectionReport.PrequalifiedConnectionTableGenerator
{
	internal class PrequalifiedConnectionTableGeneratorLimitChecks : PrequalifiedConnectionTableGeneratorBase
	{
		private readonly IEnumerable<IPrequalifiedConnectionLimitCheck> limitChecks;
		/// <summary>
		/// Filled by PrepareResults and read by AddReferences. Each PrepareResults call appends to
		/// this list; it does not clear it first.
		/// </summary>
		private readonly List<PrequalifiedConnectionReportItemLimitChecks> reportItems = new();

		public PrequalifiedConnectionTableGeneratorLimitChecks(
			IEnumerable<IPrequalifiedConnectionLimitCheck> limitChecks,
			StringBuilder sb,
			CultureInfo cultureInfo,
			IConnectionChecksResourceProvider connectionChecksResourceProvider,
			string tableTitle) : base(sb, cultureInfo, connectionChecksResourceProvider, tableTitle)
		{
			this.limitChecks = limitChecks;
		}

		internal override IEnumerable<object> PrepareResults()
		{
			// GroupBy keeps keys in order of first occurrence, so standards A, B, A yield [A, B]
			// and the labels [1] and [2].
			string[] usedStandards = limitChecks.GroupBy(x => x.Reference.Standard).Select(x => x.Key).ToArray();

			foreach (IPrequalifiedConnectionLimitCheck check in limitChecks)
			{
				string referenceStandardShort = GetShortReferenceStandard(usedStandards, check.Reference.Standard);

				// The specification is added to the item name after an en dash only when it is
				// non-empty, so "X" and "Y" become "X – Y". Reference is the label plus the
				// chapter, as in "[1] 6.2".
				reportItems.Add(new PrequalifiedConnectionReportItemLimitChecks
				{
					ItemName =
						check.ItemNameSpecification == null || check.ItemNameSpecification == string.Empty
						? check.ItemName
						: check.ItemName + " – " + check.ItemNameSpecification,
					Value = check.Value,
					Requirement = check.Requirement,
					CheckStatus = check.CheckStatus,
					ReferenceStandard = check.Reference.Standard,
					ReferenceStandardShort = referenceStandardShort,
					Reference = referenceStandardShort + " " + check.Reference.Chapter
				});
			}
			return reportItems;
		}

		private static string GetShortReferenceStandard(string[] usedStandards, string currentStandard)
		{
			// IndexOf is zero-based, hence the +1 that makes labels start at [1].
			int index = Array.IndexOf(usedStandards, currentStandard) + 1;
			return "[" + index.ToString() + "]";
		}

		internal override IEnumerable<TableColumnDefinition> GetTableColumnDefinitions()
		{

			// Columns bind to row properties by name through nameof. The status column uses the
			// status converter and is centered.
			return
			[
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemLimitChecks.ItemName), connectionChecksResourceProvider.GetString("Item"), scc),
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemLimitChecks.Value), connectionChecksResourceProvider.GetString("Value"), scc),
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemLimitChecks.Requirement), connectionChecksResourceProvider.GetString("Requirement"), scc),
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemLimitChecks.Reference), connectionChecksResourceProvider.GetString("Reference"), scc),
				new TableColumnDefinition(nameof(PrequalifiedConnectionReportItemLimitChecks.CheckStatus), connectionChecksResourceProvider.GetString("Status"), csc){
					HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
				}
			];
		}

		internal void AddReferences()
		{
			string reference = "PrequalifiedConnectionTableReferences";
			sb.Append(ProtocolHelpers.WriteChapterHeader(4, connectionChecksResourceProvider.GetString("Reference"), reference));
			sb.AppendLine("<table class=\"nogrid\">");

			// Rows are grouped by short label, and each label is paired with the full standard of
			// its first row. Each standard is therefore listed once, in numbering order.
			foreach ((string referenceStandardShort, string referenceStandard) in reportItems.GroupBy(x => x.ReferenceStandardShort).Select(x => (x.Key, x.First().ReferenceStandard)))
			{
				ProtocolHelpers.AppendTableLine(sb, referenceStandardShort, referenceStandard);
			}
			sb.AppendLine("</table>");
		}
	}
}
