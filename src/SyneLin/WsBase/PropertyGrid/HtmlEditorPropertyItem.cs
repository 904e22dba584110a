using System.Text.RegularExpressions;

namespace SyneLin.WsBase.PropertyGrid
{
    /// <summary>Property grid item whose value is HTML text written in an HTML editor.</summary>
    public class HtmlEditorPropertyItem
    {
        /// <summary>
        /// The HTML with its void elements (br, hr, img ...) closed as XML requires, e.g.
        /// "&lt;br&gt;" becomes "&lt;br /&gt;".
        /// </summary>
        public static string EnsureXMLFormat(string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            return Regex.Replace(html, @"<(area|base|br|col|embed|hr|img|input|link|meta|param|source|track|wbr)\b([^>]*?)\s*/?>", "<$1$2 />", RegexOptions.IgnoreCase);
        }
    }
}
