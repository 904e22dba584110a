using System.Text.RegularExpressions;

namespace PrideZa.ReportTools.Helpers
{
	public static class HtmlHelper
	{
		/// <summary>
		/// Returns the inner markup of the body element of an html page, or the whole text when it has
		/// no body element (a fragment).
		/// </summary>
		public static string GetHtmlBodyFromText(string html)
		{
			if (string.IsNullOrEmpty(html))
			{
				return string.Empty;
			}
			Match match = Regex.Match(html, @"<body\b[^>]*>(.*?)</body\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			return match.Success ? match.Groups[1].Value : html;
		}
	}
}
