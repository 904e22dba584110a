/*
 * Embeds a theoretical background annex in the report and copies its images into blob storage. The
 * annex is an HTML file in a folder beside the executing assembly, chosen by design code and
 * report language with fallbacks. Only the file's body is inserted, wrapped in a
 * theoretical-background div. Each png or jpg file under that folder, subfolders included, is
 * written to storage under its bare file name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.WsLibCssService;
using PrideZa.Connections.Report.Tools;
using PrideZa.Public;
using PrideZa.ReportTools.Helpers;

namespace PrideZa.Connections.Report.Sections;

public sealed class TheoreticalBackground : IReportSection
{
	private readonly CultureInfo cultureInfo;

	private readonly IBlobStorage storage;

	private readonly CodeType designCode;

	public TheoreticalBackground(CultureInfo cultureInfo, IBlobStorage storage, CodeType designCode)
	{
		this.cultureInfo = cultureInfo;
		this.storage = storage;
		this.designCode = designCode;
	}

	public async Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		// The assembly location is passed through a URI and then unescaped, so that escaped
		// characters such as spaces become plain path text again before the directory is taken.
		UriBuilder uriBuilder = new UriBuilder(Assembly.GetExecutingAssembly().Location);
		string path = Uri.UnescapeDataString(uriBuilder.Path + uriBuilder.Fragment);
		string englishAnnexPath = Path.GetDirectoryName(path) + $"\\Report\\TheoreticalBackground\\TheoreticalBackgAnnex_{designCode.ToString()}_EN.html";
		string annexPath = Path.GetDirectoryName(path) + $"\\Report\\TheoreticalBackground\\TheoreticalBackgAnnex_{designCode.ToString()}_{cultureInfo.TwoLetterISOLanguageName}.html";
		// The fallback order is code plus language, then the same code in English, then the ECEN
		// English annex; for example, an AISC code in German tries the _AISC_de file first. The
		// final ECEN path is read without an existence check, so if it is missing, ReadAllText
		// throws.
		if (!File.Exists(annexPath))
		{
			annexPath = englishAnnexPath;
			if (!File.Exists(annexPath))
			{
				annexPath = Path.GetDirectoryName(path) + "\\Report\\TheoreticalBackground\\TheoreticalBackgAnnex_ECEN_EN.html";
			}
		}
		string annexHtml = await Task.Run(() => File.ReadAllText(annexPath));
		StringBuilder stringBuilder = new StringBuilder();
		ConnReportHelper.AppendParagraphAnchor(stringBuilder, "RP_TheoreticalBackground");
		stringBuilder.AppendLine("<div class=\"theoretical-background\">");
		stringBuilder.AppendLine(HtmlHelper.GetHtmlBodyFromText(annexHtml));
		stringBuilder.AppendLine("</div>");
		string directories = Path.GetDirectoryName(path) + "\\Report\\TheoreticalBackground";
		// The extension test matches only the exact lower-case or upper-case forms, so a name
		// ending in ".Png" is skipped. Images with the same file name in different subfolders are
		// written under the same storage name.
		foreach (string item in from s in Directory.EnumerateFiles(directories, "*.*", SearchOption.AllDirectories)
			where s.EndsWith(".png") || s.EndsWith(".jpg") || s.EndsWith(".PNG") || s.EndsWith(".JPG")
			select s)
		{
			string name = Path.GetFileName(item);
			using Stream resource = File.OpenRead(item);
			storage.Write(resource, name);
		}
		return await Task.FromResult(stringBuilder.ToString());
	}
}
