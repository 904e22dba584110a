using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>true as OK, false as Warning.</summary>
	public class BooleanToOkWarningStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag ? (flag ? "OK" : "Warning") : string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value as string == "OK";
		}
	}
}
