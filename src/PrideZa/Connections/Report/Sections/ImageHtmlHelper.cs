/*
 * Static helpers that wrap a report image in HTML, each with an optional HTML-encoded caption
 * below it.
 */
using CI.Common;
using PrideZa.ReportTools;
using System.Text;

namespace PrideZa.Connections.Report.Sections;

internal class ImageHtmlHelper
{
	/// <summary>
	/// With centred alignment the caption is written inside the centered div. For any other
	/// alignment the div is closed first, so the caption falls outside the centered block.
	/// </summary>
	internal static string BuildHtmlOutput(string title, string imgPath, TextAlignment textAlignment)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("<div align='center' style='white-space:nowrap;'>");
		stringBuilder.Append(ProtocolHelpers.WriteImg(imgPath, "", "", "", ""));
		if (textAlignment == TextAlignment.Center)
		{
			WriteTitleIfExists(title, stringBuilder);
			stringBuilder.Append("</div> <br />");
		}
		else
		{
			stringBuilder.AppendLine("</div>");
			WriteTitleIfExists(title, stringBuilder);
			stringBuilder.Append("<br />");
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Lays out a borderless one-row table. A second cell holding the image from imgPath2D is added
	/// only when that path is not null or empty. The title is also passed to WriteImg for the first
	/// image and repeated as the caption below the table.
	/// </summary>
	internal static string BuildHtmlOutputInTable(string title, string imgPath, string imgPath2D)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.AppendLine("<div class=\"image\">");
		stringBuilder.Append("<div class=\"nobreak\">");
		stringBuilder.AppendLine("<table align=\"center\" class=\"nogrid\" cellspacing = \"0\" cellpadding = \"0\" style = \"border: none; padding:0\">");
		stringBuilder.AppendLine("<tbody>");
		stringBuilder.AppendLine("<tr>");
		stringBuilder.AppendFormat("<td style=\"border: none; padding:0\">{0}</td>\r\n", ProtocolHelpers.WriteImg(imgPath, title, "", "", ""));
		if (!CollectionHelper.IsNullOrEmpty(imgPath2D))
		{
			stringBuilder.AppendFormat("<td style=\"border: none; padding:0\">{0}</td>\r\n", ProtocolHelpers.WriteImg(imgPath2D, "", "Legend", "", ""));
		}
		stringBuilder.AppendLine("</tr>");
		stringBuilder.AppendLine("</tbody>");
		stringBuilder.AppendLine("</table>");
		WriteTitleIfExists(title, stringBuilder);
		stringBuilder.AppendLine("<br />");
		stringBuilder.AppendLine("</div>");
		stringBuilder.AppendLine("</div>");
		return stringBuilder.ToString();
	}

	/// <summary>
	/// A null, empty or whitespace-only title writes nothing.
	/// </summary>
	private static void WriteTitleIfExists(string title, StringBuilder stringBuilder)
	{
		if (!string.IsNullOrWhiteSpace(title))
		{
			stringBuilder.AppendLine($"<br /> <span>{ProtocolHelpers.HtmlEncode(title)}</span>");
		}
	}
}
