/*
 * Writes only the level-2 chapter header for the connection data, using the caption from the
 * "ConnData" resource key and the target "DesignHeader"; this section adds no body of its own.
 */
using System.Text;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

public class DesignHeader : IReportSection
{
	private IConnectionChecksResourceProvider _connectionChecksResourceProvider;

	public DesignHeader(IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		_connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	/// <summary>
	/// Completes synchronously and returns an already finished task.
	/// </summary>
	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder output = new StringBuilder();
		string target = "DesignHeader";
		string caption = _connectionChecksResourceProvider.GetString("ConnData");
		output.Append(ProtocolHelpers.WriteChapterHeader(2, caption, target));
		return Task.FromResult(output.ToString());
	}
}
