using System;
using System.Linq;
using System.Net;
using System.Text;
using Nito.Disposables;
using PrideZa.ReportTools.Providers;
using PrideZa.ReportTools.ReportModel;

namespace PrideZa.ReportTools.ReportBuilder.HTML
{
	/// <summary>Builds a report as one HTML document, piece by piece (see <see cref="ReportDirector"/> for its beginning and end).</summary>
	public class HtmlReportBuilder : IReportBuilder
	{
		private readonly StringBuilder html = new StringBuilder();

		private readonly HtmlReportBuilderSetting setting;

		private readonly IWatermarkProvider watermarkProvider;

		public HtmlReportBuilder(HtmlReportBuilderSetting setting, IWatermarkProvider watermarkProvider)
		{
			this.setting = setting ?? new HtmlReportBuilderSetting();
			this.watermarkProvider = watermarkProvider;
		}

		private static string Encode(object text) => WebUtility.HtmlEncode(Convert.ToString(text) ?? string.Empty);

		public void AddDocumentBegin()
		{
			html.AppendLine("<!DOCTYPE html>").AppendLine($"<html lang=\"{setting.Culture?.TwoLetterISOLanguageName}\">").AppendLine("<head>")
				.AppendLine("<meta charset=\"utf-8\"/>").AppendLine($"<title>{Encode(setting.ReportTitle)}</title>");
			foreach (var style in setting.StylePaths ?? Enumerable.Empty<string>())
			{
				html.AppendLine($"<link rel=\"stylesheet\" href=\"{Encode(style)}\"/>");
			}

			foreach (var script in setting.ScriptPaths ?? Enumerable.Empty<string>())
			{
				html.AppendLine($"<script src=\"{Encode(script)}\"></script>");
			}

			html.AppendLine("</head>").AppendLine("<body>");
		}

		public void AddDocumentEnd() => html.AppendLine("</body>").AppendLine("</html>");

		/// <summary>Opens a page with a header of the application, the report title, the project and its author, and the watermark.</summary>
		public void AddPageHeader()
		{
			html.AppendLine("<div class=\"page\">").AppendLine("<header class=\"page-header\">")
				.AppendLine($"<span class=\"app-name\">{Encode(setting.AppName)}</span>")
				.AppendLine($"<span class=\"report-title\">{Encode(setting.ReportTitle)}</span>")
				.AppendLine($"<span class=\"project\">{Encode(setting.ProjectName)} {Encode(setting.ProjectNumber)}</span>")
				.AppendLine($"<span class=\"author\">{Encode(setting.Author)}</span>");
			var watermark = watermarkProvider?.GetWatermark(setting.Culture);
			if (!string.IsNullOrEmpty(watermark))
			{
				html.AppendLine($"<span class=\"watermark\">{Encode(watermark)}</span>");
			}

			html.AppendLine("</header>");
		}

		/// <summary>Closes the page opened by <see cref="AddPageHeader"/>.</summary>
		public void AddEndPageWithHeader() => html.AppendLine("</div>");

		/// <summary>Opens a section of the CSS class <paramref name="name"/>; disposing the result closes it.</summary>
		public IDisposable AddSection(string name)
		{
			html.AppendLine($"<section class=\"{Encode(name)}\">");
			return Disposable.Create(() => html.AppendLine("</section>"));
		}

		public void AddHtmlString(string content) => html.AppendLine(content);

		public string BuildReport() => html.ToString();

		public void AddChapterHeader(IChapterHeader header)
		{
			var lang = string.IsNullOrEmpty(header.Culture) ? string.Empty : $" lang=\"{Encode(header.Culture)}\"";
			var level = Math.Max(1, Math.Min(6, header.Level));
			html.AppendLine($"<h{level}{lang}{(string.IsNullOrEmpty(header.Bookmark) ? string.Empty : $" id=\"{Encode(header.Bookmark)}\"")}>{Encode(header.Title)}</h{level}>");
		}

		public void AddHeader(int level, string text)
		{
			level = Math.Max(1, Math.Min(6, level));
			html.AppendLine($"<h{level} class=\"header\">{Encode(text)}</h{level}>");
		}

		public void AddTable(Table table)
		{
			html.AppendLine(ProtocolHelpers.WriteBeginTable(table.Name));
			html.AppendLine(ProtocolHelpers.WriteTableHeader(table.Columns.Select(c => Encode(c.Header)).ToArray()));
			html.AppendLine(ProtocolHelpers.WriteBeginTableBody());
			foreach (var row in table.Rows)
			{
				var cells = new string[Math.Max(table.Columns.Count, row.Cells.Count == 0 ? 0 : row.Cells.Max(c => c.ColumnIndex) + 1)];
				foreach (var cell in row.Cells)
				{
					cells[cell.ColumnIndex] = Encode(cell.Content);
				}

				ProtocolHelpers.AppendTableLine(html, cells.Select(c => c ?? string.Empty).ToArray());
			}

			html.AppendLine(ProtocolHelpers.WriteEndTableBody()).AppendLine(ProtocolHelpers.WriteEndTable());
		}

		public void AddSimpleTable(SimpleTable table) => html.AppendLine(ProtocolHelpers.WriteSimpleTable(table, setting.Culture));

		public void AddConnectionResult(SimpleTable table) => AddSimpleTable(table);

		public void AddImage(ImageBox image)
		{
			var width = image.SizeMode == ImageBox.ImageSizeMode.Stretch ? "100%" : string.Empty;
			html.AppendLine(ProtocolHelpers.WriteImg(image.Path, image.Caption, image.Caption, width));
		}

		public void AddHtml(string content) => AddHtmlString(content);

		public void AddPageBreak() => html.AppendLine(ProtocolHelpers.WritePageBreak());
	}
}
