using System.Net;
using System.Text.RegularExpressions;

namespace SyneLin.Common.Helpers
{
    /// <summary>Character entities of HTML text that goes to an XML parser.</summary>
    public static class CharacterEntityHelper
    {
        /// <summary>
        /// The text with each named HTML entity an XML parser does not know (e.g. &amp;nbsp;)
        /// written as a numeric character reference (&amp;#160;); the five XML entities stay.
        /// </summary>
        public static string EncodeForXMLParser(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Regex.Replace(text, "&([A-Za-z][A-Za-z0-9]*);", m =>
            {
                switch (m.Groups[1].Value)
                {
                    case "amp": case "lt": case "gt": case "quot": case "apos":
                        return m.Value;
                }
                string decoded = WebUtility.HtmlDecode(m.Value);
                if (decoded == m.Value)
                    return "&amp;" + m.Value.Substring(1);
                return "&#" + char.ConvertToUtf32(decoded, 0) + ";";
            });
        }
    }
}
