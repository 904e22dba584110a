/*
 * Renders the code-settings chapter of the report: an anchor, a level-1 chapter header and a
 * four-column table of rows supplied by the code-settings provider. When the provider gives no
 * rows, the whole section is an empty string and no header or anchor is written.
 */
using System.Globalization;
using System.Text;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace PrideZa.Connections.Report.Sections;

public class CodeSettings : IReportSection
{
	private readonly CultureInfo _cultureInfo;

	private readonly ICodeSettingsProvider _codeSettingsProvider;

	private readonly IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	public CodeSettings(CultureInfo cultureInfo, ICodeSettingsProvider codeSettingsProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		_cultureInfo = cultureInfo;
		_codeSettingsProvider = codeSettingsProvider;
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	/// <summary>
	/// Completes synchronously and returns an already finished task.
	/// </summary>
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
        var tableRows = _codeSettingsProvider.GetTableRows();
        // Both a null and an empty row sequence lead to the same empty result.
        if (tableRows == null || !tableRows.Any())
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder output = new StringBuilder();
		// The anchor name differs from the chapter target "CodeSettings" passed to the header, so
		// both identifiers appear in the output.
		ConnReportHelper.AppendParagraphAnchor(output, "RP_ProjectSettings");
		string caption = _connectionChecksResourceProvider.GetString("CodeSettings");
		string target = "CodeSettings";
		output.Append(ProtocolHelpers.WriteChapterHeader(1, caption, target));
		SimpleTable table = new SimpleTable(tableRows, GetColumnDefinition());
		output.Append(ProtocolHelpers.WriteSimpleTable(table, _cultureInfo));
		return Task.FromResult(output.ToString());
	}

	/// <summary>
	/// Defines four columns keyed Item, Value, Unit and Reference, each with a localized caption
	/// and a null converter.
	/// </summary>
	private IEnumerable<TableColumnDefinition> GetColumnDefinition()
	{
		return
		[
			new TableColumnDefinition("Item", _connectionChecksResourceProvider.GetString("Item"), null),
			new TableColumnDefinition("Value", _connectionChecksResourceProvider.GetString("Value"), null),
			new TableColumnDefinition("Unit", _connectionChecksResourceProvider.GetString("Unit"), null),
			new TableColumnDefinition("Reference", _connectionChecksResourceProvider.GetString("Reference"), null)
		];
	}
}
