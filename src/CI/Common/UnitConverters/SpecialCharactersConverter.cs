using System;
using System.Globalization;
using System.Net;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Text for the HTML report: characters with a meaning in HTML (&lt;, &gt;, &amp;, quotes) are encoded.
	/// </summary>
	public class SpecialCharactersConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? string.Empty : WebUtility.HtmlEncode(System.Convert.ToString(value, culture ?? CultureInfo.CurrentCulture));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? string.Empty : WebUtility.HtmlDecode(value.ToString());
		}
	}
}
