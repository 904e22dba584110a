/*
 * Accumulates SimpleTable symbol tables through Add and exposes the tables recorded so far,
 * read-only, as PrintedTables.
 */
using System.Collections.Generic;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections
{
	public interface ISymbolExplanationCollector
	{
		void Add(IEnumerable<SimpleTable> tables);

		IReadOnlyCollection<SimpleTable> PrintedTables { get; }
	}
}
