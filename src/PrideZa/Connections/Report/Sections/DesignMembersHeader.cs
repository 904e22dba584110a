/*
 * Emits only a level-3 chapter header, titled from the "BeamsCollumns" resource with anchor id
 * "DesignMembersHeader", and adds no body content; the task is already complete when returned.
 */
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.ReportTools;
using PrideZa.Connections.Report.Providers;

namespace PrideZa.Connections.Report.Sections;

public class DesignMembersHeader : IReportSection
{
	private readonly IConnectionChecksResourceProvider _resourceProvider;

	public DesignMembersHeader(IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		_resourceProvider = connectionChecksResourceProvider;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string @string = _resourceProvider.GetString("BeamsCollumns");
		string id = "DesignMembersHeader";
		stringBuilder.Append(ProtocolHelpers.WriteChapterHeader(3, @string, id));
		return Task.FromResult(stringBuilder.ToString());
	}
}
