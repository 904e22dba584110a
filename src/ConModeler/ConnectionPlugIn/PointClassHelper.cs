/*
 * Converts a PointClass to and from text of the form X, separator, Y, with each coordinate
 * formatted or parsed by the supplied IValueConverter using the same parameter and culture.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Xml.Linq;
using GALVENO.UI.Common;

namespace ConModeler.ConnectionPlugIn
{
	static class PointClassHelper
	{
		public static string ToString(this PointClass point, char valueSeparator, IValueConverter converter, string converterParameter = "default", System.Globalization.CultureInfo culture = null)
		{
			var sx = converter.Convert(point.X, typeof(string), converterParameter, culture);
			var sy = converter.Convert(point.Y, typeof(string), converterParameter, culture);

			return String.Format("{0}{1}{2}", sx, valueSeparator, sy);
		}

		public static PointClass FromString(string value, char valueSeparator, IValueConverter converter, string converterParameter = "default", System.Globalization.CultureInfo culture = null)
		{
			// Empty entries are dropped, so with ';' the text "1;;2" still yields X=1, Y=2.
			var values = value.Split(new[] {valueSeparator}, StringSplitOptions.RemoveEmptyEntries);
			double x = (double) converter.ConvertBack(values[0], typeof (double), converterParameter, culture);
			// Y stays 0 when only one value is present, so "5" gives (5, 0); values after the
			// second are ignored.
			double y = 0;
			if (values.Length >= 2)
			{
				y = (double)converter.ConvertBack(values[1], typeof(double), converterParameter, culture);
			}

			return new PointClass(x, y);

		}

	}
}
