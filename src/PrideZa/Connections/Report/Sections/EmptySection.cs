/*
 * A report section that always yields an empty string, already completed.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

public sealed class EmptySection : IReportSection
{
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		return Task.FromResult(string.Empty);
	}
}
