using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.ReportTools.ReportBuilder.HTML
{
	/// <summary>What an <see cref="HtmlReportBuilder"/> writes in the head and the page header of the report.</summary>
	public class HtmlReportBuilderSetting
	{
		public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

		public string ReportTitle { get; set; }

		public string AppName { get; set; }

		/// <summary>Scripts linked in the head (KaTeX and its auto-render among them).</summary>
		public IEnumerable<string> ScriptPaths { get; set; }

		public IEnumerable<string> StylePaths { get; set; }

		public string ProjectName { get; set; }

		public string ProjectNumber { get; set; }

		public string Author { get; set; }
	}
}
