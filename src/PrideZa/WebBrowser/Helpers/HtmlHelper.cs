/*
 * Removes the double-quoted title attribute from img tags. An outer regex finds each img tag that
 * has one, and an inner regex deletes every matching title within that tag.
 */
using System;
using System.Text.RegularExpressions;

namespace PrideZa.WebBrowser.Helpers
{
    public static class HtmlHelper
    {
        public static string RemoveImgTitleAttributes(string html)
        {
            
            string pattern = @"<img\b([^>]*?)\s+title\s*=\s*""[^""]*""([^>]*?)>";
            return Regex.Replace(html, pattern, match =>
            {
                // The leading whitespace must be present, so attributes such as data-title are
                // left in place.
                string newTag = Regex.Replace(match.Value,
                    @"\s+title\s*=\s*""[^""]*""",
                    "",
                    RegexOptions.IgnoreCase);
                return newTag;
            }, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
