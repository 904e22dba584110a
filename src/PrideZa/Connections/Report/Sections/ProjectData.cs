/*
 * Writes the project data chapter: an anchor, a level-1 heading and a borderless table. The table
 * lists project name, number, author, description, date and design code. Labels come from the
 * resource provider, and the project's text fields are HTML-encoded before they are inserted. The
 * design code row maps the project's country code to a display name taken from shared resources.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ConModeler.Data;
using SyneLin.WsBase;
using SyneLin.WsBase.Properties;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Providers;
using PrideZa.Connections.Report.Tools;
using PrideZa.ReportTools;

namespace PrideZa.Connections.Report.Sections;

public sealed class ProjectData : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;

	private readonly ConModeler.Data.ProjectData projectData;

	public ProjectData(CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider, ConModeler.Data.ProjectData projectData)
	{
		this.cultureInfo = cultureInfo;
		this.connectionChecksResourceProvider = connectionChecksResourceProvider;
		this.projectData = projectData;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		ConnReportHelper.AppendParagraphAnchor(stringBuilder, "RP_ProjectData");
		string text = connectionChecksResourceProvider.GetString("ProjectData");
		stringBuilder.AppendLine(ProtocolHelpers.WriteChapterHeader(1, text, "ProjectData"));
		stringBuilder.AppendLine(ProtocolHelpers.WriteBeginTable("nogrid"));
		// The name row is built with explicit cell attributes so that its label cell carries the
		// standard first-column width; the rows after it use the plain table-line helper.
		List<Tuple<string, string>> columns = new List<Tuple<string, string>>
		{
			new Tuple<string, string>(connectionChecksResourceProvider.GetString("ProjectName"), $"style=\"width: {ProtocolHelpers.FirstColumnWidthString}\""),
			new Tuple<string, string>(ProtocolHelpers.HtmlEncode(projectData.Name), string.Empty)
		};
		ConnReportHelper.AppendTableLineWithAttributes(stringBuilder, columns, "");
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("ProjectNumber"), ProtocolHelpers.HtmlEncode(projectData.Number));
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Author"), ProtocolHelpers.HtmlEncode(projectData.Author));
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("ProjectDescription"), ProtocolHelpers.HtmlEncode(projectData.Description));
		// "d" is the short date pattern, so the date layout follows the report culture rather than
		// the machine's culture.
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("Date"), ProtocolHelpers.HtmlEncode(projectData.Date.ToString("d", cultureInfo)));
		// The code display name comes from resource strings and is inserted as returned.
		ProtocolHelpers.AppendTableLine(stringBuilder, connectionChecksResourceProvider.GetString("ProjectCode"), GetProjectDataCodeName(projectData.CountryCode));
		stringBuilder.AppendLine(ProtocolHelpers.WriteEndTable());
		return Task.FromResult(stringBuilder.ToString());
	}

	/// <summary>
	/// Both Eurocode variants share one display name. A code type not listed throws
	/// SwitchExpressionException, and since BuildAsync is not async, that exception leaves
	/// BuildAsync directly instead of producing a faulted task.
	/// </summary>
	private static string GetProjectDataCodeName(CodeType codeType)
	{
		return codeType switch
		{
			CodeType.ECEN_1993_1_8 or CodeType.ECEN_2004_Amendment2005 => Resources.ProjectData_CountryCodeECEN, 
			CodeType.AISC => Resources.ProjectData_CountryCodeAmerican, 
			CodeType.CAN => Resources.ProjectData_CountryCodeCanadian, 
			CodeType.AusAS4100S2v2016 => Resources.ProjectData_CountryCodeAUS, 
			CodeType.RusSP63 => Resources.ProjectData_CountryCodeRUS, 
			CodeType.ChinaStandard => Resources.ProjectData_CountryCodeCHN, 
			CodeType.IndMoRTH => Resources.ProjectData_CountryCodeIND, 
			CodeType.HKG2011 => Resources.ProjectData_CountryCodeHKG, 
			_ => throw new SwitchExpressionException(codeType), 
		};
	}
}
