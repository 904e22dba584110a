/*
 * Writes a single explanation chapter that holds every symbol table gathered by the collector: a
 * level-2 heading followed by one combined explanation table. The collector is read when
 * BuildAsync runs, so only tables added before that point are included. With no tables gathered,
 * the result is an empty string.
 */
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public class SymbolExplanationInOneTable : IReportSection
{
	private ISymbolExplanationCollector symbolExplanationCollector;

	private IConnectionChecksResourceProvider connectionChecksResourceProvider;

	public SymbolExplanationInOneTable(ISymbolExplanationCollector symbolExplanationCollector, IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		this.symbolExplanationCollector = symbolExplanationCollector;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		if (symbolExplanationCollector.PrintedTables.Count == 0)
		{
			return Task.FromResult(string.Empty);
		}
		StringBuilder sb = new StringBuilder();
		AddExplanations(sb);
		return Task.FromResult(sb.ToString());
	}

	private void AddExplanations(StringBuilder sb)
	{
		AddHeader(sb);
		// All collected tables go into one call, so they come out as a single table under the one
		// heading.
		sb.Append(ProtocolHelpers.WriteExplanationTable(symbolExplanationCollector.PrintedTables, string.Empty, false));
	}

	private void AddHeader(StringBuilder sb)
	{
		string caption = connectionChecksResourceProvider.GetString("Explanation");
		string imageRelativeLink = "SymbolExplanationInOneTable";
		sb.Append(ProtocolHelpers.WriteChapterHeader(2, caption, imageRelativeLink));
	}
}
