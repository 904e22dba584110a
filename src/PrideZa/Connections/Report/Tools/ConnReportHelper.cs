using GALVENO.StructModel.CodeEditions;
using PrideZa.Connections.Report.Providers;
using PrideZa.ReportTools;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PrideZa.Connections.Report.Tools
{
	/// <summary>
	/// HTML pieces that the sections of the connection report share: paragraph anchors, table lines
	/// with their own attributes or widths, the explanation table written under one table, and the
	/// resistance symbol of the American code editions.
	/// </summary>
	public static class ConnReportHelper
	{
		/// <summary>An empty anchor that the report's table of contents jumps to.</summary>
		public static void AppendParagraphAnchor(StringBuilder sb, string anchor)
		{
			sb.AppendLine($"<a id=\"{ProtocolHelpers.HtmlEncode(anchor)}\"></a>");
		}

		/// <summary>
		/// A table row whose cells carry the attributes given beside their text (Item1 text, Item2
		/// attributes); <paramref name="rowAttributes"/> go on the row itself.
		/// </summary>
		public static void AppendTableLineWithAttributes(StringBuilder sb, IEnumerable<Tuple<string, string>> cells, string rowAttributes)
		{
			sb.Append(string.IsNullOrEmpty(rowAttributes) ? "<tr>" : $"<tr {rowAttributes}>");
			foreach (var cell in cells)
			{
				sb.Append(string.IsNullOrEmpty(cell.Item2) ? $"<td>{cell.Item1}</td>" : $"<td {cell.Item2}>{cell.Item1}</td>");
			}

			sb.AppendLine("</tr>");
		}

		/// <summary>A row whose first cell has the standard width of the first column.</summary>
		public static void AppendTableLine_EnforceStandardColumnWidth(StringBuilder sb, params object[] cells)
		{
			ProtocolHelpers.AppendTableLine_EnforceStandardColumnWidth(sb, cells.Select(CellText).ToArray());
		}

		/// <summary>A row whose first cell is <paramref name="firstColumnWidth"/> pixels wide; the rows after it keep that width.</summary>
		public static void AppendTableLine_SetColumnsWidth(StringBuilder sb, int firstColumnWidth, params object[] cells)
		{
			sb.AppendLine("<tr>" + string.Concat(cells.Select((c, i) => i == 0 ? $"<td style=\"width: {firstColumnWidth}px\">{CellText(c)}</td>" : $"<td>{CellText(c)}</td>")) + "</tr>");
		}

		/// <summary>The symbol explanations of <paramref name="table"/>, written right under it as a chapter of its own.</summary>
		public static void AddExplanations(SimpleTable table, string anchor, StringBuilder sb, CultureInfo cultureInfo, IConnectionChecksResourceProvider connectionChecksResourceProvider)
		{
			sb.Append(ProtocolHelpers.WriteExplanationTableWithoutTableHeaderAndGrids(new[] { table }, connectionChecksResourceProvider.GetString("Explanation"), anchor + "Explanation", cultureInfo));
		}

		/// <summary>The text with its first letter in upper case; null and empty text come back as they are.</summary>
		public static string CapitalizeFirstLetter(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
		}

		/// <summary>
		/// The design resistance of <paramref name="resistanceSymbol"/> as the American edition writes
		/// it: Φ·R for LRFD and R/Ω for ASD. Any other edition throws, as PlateTablesAISC does.
		/// </summary>
		public static string GetAmericanSubcodeResistanceString(string resistanceSymbol, SteelCodeEdition steelEdition)
		{
			if (steelEdition.IsLRFD())
			{
				return "Φ" + resistanceSymbol;
			}

			if (!steelEdition.IsASD())
			{
				throw new NotImplementedException();
			}

			return resistanceSymbol + "/Ω";
		}

		private static string CellText(object cell) => cell is IFormattable formattable ? formattable.ToString(null, CultureInfo.CurrentCulture) : cell?.ToString() ?? string.Empty;
	}
}
