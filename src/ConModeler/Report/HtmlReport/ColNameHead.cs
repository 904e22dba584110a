/*
 * Resolves a report column's header text by using its title as a resource key for the requested
 * culture. If that lookup yields nothing, it falls back to a second resource set.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using PrideZa.Connections.Report.Tools;

namespace ConModeler.Report.HtmlReport
{
	public class ColNameHead : IColumnHeader
	{
		public ColNameHead(string title, TableType tableType = TableType.MainTable)
		{
			Title = title;
			TableType = tableType;
		}

		public TableType TableType { get; }

		private string Title { get; }

		public string GetHeaderString(CultureInfo cultureInfo, bool appendUnit = false)
		{
			string text = Properties.Resources.ResourceManager.GetString(Title, cultureInfo);
			// The explanations resource set is consulted only when the primary lookup returns null
			// or empty, and the first letter of its text is capitalized.
			if (string.IsNullOrEmpty(text))
			{
				text = ConnReportHelper.CapitalizeFirstLetter(new ResourceManager("ConModeler.Report.HtmlReport.Resources.Explanations", Assembly.GetExecutingAssembly()).GetString(Title, cultureInfo));
			}

			return text;
		}
	}
}
