/*
 * Writes the software information chapter: an anchor, a level-1 heading and a three-row table
 * giving the application name, a version number and the developer name. Both names are fixed
 * literals.
 */
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public sealed class SoftwareInfo : IReportSection
{
	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	public SoftwareInfo(IConnectionChecksResourceProvider connectionChecksResourceProvider)
	{
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		ConnReportHelper.AppendParagraphAnchor(stringBuilder, "RP_SoftwareInfo");
		string text = connectionChecksResourceProvider.GetString("SoftwareInfo");
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(1, text, "SoftwareInfo"));
		stringBuilder.AppendLine(ProtocolHelpers.WriteBeginTable("nogrid"));
		ConnReportHelper.AppendTableLine_EnforceStandardColumnWidth(stringBuilder, connectionChecksResourceProvider.GetString("Application"), "IDEA TorneRa Connection");
		// The version is taken from the assembly whose code called BuildAsync, not from this
		// class's own assembly. When that assembly has no version, the cell is empty.
		string arg = Assembly.GetCallingAssembly().GetName().Version?.ToString() ?? string.Empty;
		ProtocolHelpers.AppendTableLineLeftAlign(stringBuilder, connectionChecksResourceProvider.GetString("Version"), ProtocolHelpers.HtmlEncode(arg));
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("DevelopedBy"), "IDEA TorneRa");
		stringBuilder.AppendLine(ProtocolHelpers.WriteEndTable());
		return Task.FromResult(stringBuilder.ToString());
	}
}
