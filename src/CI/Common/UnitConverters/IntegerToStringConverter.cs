using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>A whole number as text in the given culture, with no unit and no decimals.</summary>
	public class IntegerToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null ? string.Empty : System.Convert.ToInt64(value, culture ?? CultureInfo.CurrentCulture).ToString(culture ?? CultureInfo.CurrentCulture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return int.TryParse(value as string, NumberStyles.Integer, culture ?? CultureInfo.CurrentCulture, out int result) ? result : 0;
		}
	}
}
