/*
 * Gathers the symbol explanation tables printed by report sections, in the order they were added
 * and with duplicates kept, and exposes them read-only so one combined explanation section can
 * write them.
 */
using System.Collections.Generic;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public class SymbolExplanationCollector : ISymbolExplanationCollector
{
	private readonly List<SimpleTable> printedTables = new List<SimpleTable>();

	public IReadOnlyCollection<SimpleTable> PrintedTables => printedTables;

	public void Add(IEnumerable<SimpleTable> tables)
	{
		printedTables.AddRange(tables);
	}
}
