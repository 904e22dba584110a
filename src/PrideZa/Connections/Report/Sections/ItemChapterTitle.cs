/*
 * Writes the level-1 chapter header for a project item. The localized "ProjectItem" label and the
 * title are joined by a space and HTML-encoded as one string under the fixed id
 * "ProjectItemHeader".
 */
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Connections.Report.Sections;

internal class ItemChapterTitle : IReportSection
{
	private IConnectionChecksResourceProvider _resourceProvider;

	private string title;

	public ItemChapterTitle(IConnectionChecksResourceProvider connectionChecksResourceProvider, string title)
	{
		_resourceProvider = connectionChecksResourceProvider;
		this.title = title;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		string id = "ProjectItemHeader";
		return Task.FromResult(ProtocolHelpers.WriteChapterHeader(1, WebUtility.HtmlEncode(_resourceProvider.GetString("ProjectItem") + " " + title), id));
	}
}
