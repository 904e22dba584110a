using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;

namespace PrideZa.ReportTools
{
	/// <summary>Writes the HTML pieces of the reports: chapters, tables, images and symbols.</summary>
	public static class ProtocolHelpers
	{
		public const string NewLine = "<br/>";

		/// <summary>Width of the first column of the two-column tables.</summary>
		public const string FirstColumnWidthString = "30%";

		public static GridLength FirstColumnWidth => new GridLength(30, GridUnitType.Star);

		public static GridLength FirstColumnGridLength => FirstColumnWidth;

		public static string HtmlEncode(string text) => WebUtility.HtmlEncode(text ?? string.Empty);

		/// <summary>A chapter heading of the given level (1 to 6) with the anchor <paramref name="anchor"/>; the text is HTML (callers encode it).</summary>
		public static string WriteChapterHeader(int level, string text, string anchor)
		{
			level = Math.Max(1, Math.Min(6, level));
			return $"<h{level} id=\"{HtmlEncode(anchor)}\">{text}</h{level}>{Environment.NewLine}";
		}

		public static string WriteBeginChapterContent(int paragraphNumber, bool indent)
		{
			return $"<div class=\"chapter-content{(indent ? " indent" : string.Empty)}\" data-paragraph=\"{paragraphNumber}\">";
		}

		public static string WriteEndChapterContent() => "</div>";

		public static string WritePageBreak() => "<div style=\"page-break-after: always;\"></div>";

		public static string WriteWarningMessage(string message) => $"<p class=\"warning\">{HtmlEncode(message)}</p>";

		public static string WriteSubscriptValue(string symbol, string subscript) => $"{symbol}<sub>{subscript}</sub>";

		/// <summary>The value with a superscript; <paramref name="style"/> is the CSS of the superscript.</summary>
		public static string WriteSuperscriptValue(string value, string superscript, string style = null)
		{
			return string.IsNullOrEmpty(style) ? $"{value}<sup>{superscript}</sup>" : $"{value}<sup style=\"{style}\">{superscript}</sup>";
		}

		/// <summary>An image with its title and an optional caption, width and height.</summary>
		public static string WriteImg(string path, string title = "", string caption = "", string width = "", string height = "")
		{
			var img = new StringBuilder("<img src=\"").Append(HtmlEncode(path)).Append('"');
			if (!string.IsNullOrEmpty(title))
			{
				img.Append(" alt=\"").Append(HtmlEncode(title)).Append('"');
			}

			if (!string.IsNullOrEmpty(width))
			{
				img.Append(" width=\"").Append(HtmlEncode(width)).Append('"');
			}

			if (!string.IsNullOrEmpty(height))
			{
				img.Append(" height=\"").Append(HtmlEncode(height)).Append('"');
			}

			img.Append("/>");
			return string.IsNullOrEmpty(caption) ? img.ToString() : $"<figure>{img}<figcaption>{HtmlEncode(caption)}</figcaption></figure>";
		}

		public static string WriteBeginTable(string cssClass = null, string style = null)
		{
			return "<table" + (string.IsNullOrEmpty(cssClass) ? string.Empty : $" class=\"{cssClass}\"") + (string.IsNullOrEmpty(style) ? string.Empty : $" style=\"{style}\"") + ">";
		}

		public static string WriteEndTable() => "</table>";

		public static string WriteBeginTableBody() => "<tbody>";

		public static string WriteEndTableBody() => "</tbody>";

		/// <summary>A header row with the given captions.</summary>
		public static string WriteTableHeader(params string[] captions)
		{
			return "<thead><tr>" + string.Concat(captions.Select(c => $"<th>{c}</th>")) + "</tr></thead>";
		}

		public static void AppendTableHead(StringBuilder output, params string[] captions) => output.AppendLine(WriteTableHeader(captions));

		/// <summary>A row of cells; the cells are HTML.</summary>
		public static void AppendTableLine(StringBuilder output, params string[] cells)
		{
			output.AppendLine("<tr>" + string.Concat(cells.Select(c => $"<td>{c}</td>")) + "</tr>");
		}

		/// <summary>A row of the CSS class <paramref name="cssClass"/> (none when empty); each cell is its HTML and its text alignment (none when empty).</summary>
		public static void AppendTableRow(this StringBuilder output, IEnumerable<Tuple<string, string>> cells, string cssClass)
		{
			output.Append(string.IsNullOrEmpty(cssClass) ? "<tr>" : $"<tr class=\"{cssClass}\">");
			foreach (var cell in cells)
			{
				output.Append(string.IsNullOrEmpty(cell.Item2) ? "<td>" : $"<td style=\"text-align: {cell.Item2}\">").Append(cell.Item1).Append("</td>");
			}

			output.AppendLine("</tr>");
		}

		public static void AppendTableLineLeftAlign(StringBuilder output, params string[] cells)
		{
			output.AppendLine("<tr>" + string.Concat(cells.Select(c => $"<td style=\"text-align: left\">{c}</td>")) + "</tr>");
		}

		/// <summary>A row whose first cell has the standard width of the first column.</summary>
		public static void AppendTableLine_EnforceStandardColumnWidth(StringBuilder output, params string[] cells)
		{
			output.AppendLine("<tr>" + string.Concat(cells.Select((c, i) => i == 0 ? $"<td style=\"width: {FirstColumnWidthString}\">{c}</td>" : $"<td>{c}</td>")) + "</tr>");
		}

		/// <summary>The table as HTML: a header of the column captions and units, a row for each item and the additional explanations.</summary>
		public static string WriteSimpleTable(SimpleTable table, CultureInfo culture)
		{
			return WriteTable(table, culture, true, table.StyleKey);
		}

		/// <summary>The explanation tables under the caption <paramref name="caption"/> (when not empty), with their headers when <paramref name="withHeader"/>.</summary>
		public static string WriteExplanationTable(IEnumerable<SimpleTable> tables, string caption, bool withHeader)
		{
			var html = new StringBuilder();
			if (!string.IsNullOrEmpty(caption))
			{
				html.AppendLine($"<p class=\"caption\">{HtmlEncode(caption)}</p>");
			}

			foreach (var table in tables)
			{
				html.AppendLine(WriteTable(table, CultureInfo.CurrentCulture, withHeader, table.StyleKey));
			}

			return html.ToString();
		}

		/// <summary>The explanation tables as one chapter of level 3, without headers and grid lines.</summary>
		public static string WriteExplanationTableWithoutTableHeaderAndGrids(IEnumerable<SimpleTable> tables, string caption, string anchor, CultureInfo culture)
		{
			var html = new StringBuilder(WriteChapterHeader(3, caption, anchor));
			foreach (var table in tables)
			{
				html.AppendLine(WriteTable(table, culture, false, "nogrid"));
			}

			return html.ToString();
		}

		private static string WriteTable(SimpleTable table, CultureInfo culture, bool withHeader, string cssClass)
		{
			var html = new StringBuilder(string.IsNullOrEmpty(table.Name) ? WriteBeginTable(cssClass) : $"<table id=\"{HtmlEncode(table.Name)}\"" + WriteBeginTable(cssClass).Substring("<table".Length)).AppendLine();
			html.Append("<colgroup>");
			var stars = table.Columns.Where(c => c.Width.IsStar).Sum(c => c.Width.Value);
			foreach (var column in table.Columns)
			{
				var width = column.Width.IsAbsolute ? $"{column.Width.Value.ToString(CultureInfo.InvariantCulture)}px"
					: column.Width.IsStar && stars > 0 ? $"{(100 * column.Width.Value / stars).ToString("0.##", CultureInfo.InvariantCulture)}%" : null;
				html.Append(width == null ? "<col/>" : $"<col style=\"width: {width}\"/>");
			}

			html.AppendLine("</colgroup>");
			if (withHeader)
			{
				html.Append("<thead><tr>");
				foreach (var column in table.Columns)
				{
					var header = column.HeaderConverter == null ? column.Header : Convert.ToString(column.HeaderConverter.Convert(column.Header, typeof(string), null, culture), culture);
					var hint = column.Tooltip ?? column.Explanation;
					html.Append(string.IsNullOrEmpty(hint) ? "<th>" : $"<th title=\"{HtmlEncode(hint)}\">").Append(header).Append("</th>");
				}

				if (table.ImagesForRows != null)
				{
					html.Append("<th>").Append(HtmlEncode(table.ImagesForRows.Header)).Append("</th>");
				}

				html.AppendLine("</tr></thead>");
			}

			html.AppendLine(WriteBeginTableBody());
			var row = 0;
			foreach (var item in table.Items)
			{
				row++;
				var shaded = table.UseAlternatingRowBackground && row % 2 == 0;
				html.Append(shaded ? "<tr class=\"alternate\">" : "<tr>");
				foreach (var column in table.Columns)
				{
					html.Append(column != table.Columns[0] && !string.IsNullOrEmpty(table.SetValueStyle) ? $"<td class=\"{table.SetValueStyle}\" style=" : "<td style=").Append($"\"text-align: {(column.HorizontalAlignment == HorizontalAlignment.Stretch ? "left" : column.HorizontalAlignment.ToString().ToLowerInvariant())}\">").Append(CellText(item, column, culture, table.Columns)).Append("</td>");
				}

				var image = table.ImagesForRows?.Images.FirstOrDefault(i => i.RowIndex == row);
				if (image != null)
				{
					html.Append($"<td rowspan=\"{image.RowCount}\">").Append(WriteImg(image.ImagePath)).Append("</td>");
				}

				html.AppendLine("</tr>");
				if (item != null && table.AdditionalExplanations.TryGetValue(item, out var explanation))
				{
					html.AppendLine($"<tr><td colspan=\"{table.Columns.Count}\">{HtmlEncode(explanation)}</td></tr>");
				}
			}

			html.AppendLine(WriteEndTableBody());
			html.Append(WriteEndTable());
			return html.ToString();
		}

		/// <summary>The value of the column's property path (e.g. "Props.fy") of the item (or the item's entry of that key, or of a <see cref="ReportModel.ListItemData"/> its description or value), converted to text; the text is HTML (a converter encodes it where needed).</summary>
		private static string CellText(object item, TableColumnDefinition column, CultureInfo culture, IReadOnlyList<TableColumnDefinition> columns)
		{
			if (item is ReportModel.ListItemData listItem && string.IsNullOrEmpty(column.PropertyName))
			{
				// A description-value row fills the first column with its description and the next with its value.
				return Convert.ToString(columns.Count > 0 && ReferenceEquals(column, columns[0]) ? listItem.Description : listItem.Value, culture);
			}

			if (item == null || string.IsNullOrEmpty(column.PropertyName))
			{
				return string.Empty;
			}

			object value;
			if (item is IDictionary dictionary)
			{
				value = dictionary.Contains(column.PropertyName) ? dictionary[column.PropertyName] : null;
			}
			else
			{
				value = item;
				foreach (var name in column.PropertyName.Split('.'))
				{
					value = value?.GetType().GetProperty(name)?.GetValue(value);
				}
			}

			if (column.ConvertValueNaN2Hyphen && value is double number && double.IsNaN(number))
			{
				return "-";
			}

			if (column.Converter != null)
			{
				return Convert.ToString(column.Converter.Convert(value, typeof(string), null, culture), culture);
			}

			return Convert.ToString(value, culture);
		}
	}
}
