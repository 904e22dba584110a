using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.UnitConverters
{
	/// <summary>true as Yes, false as No.</summary>
	public class BooleanToYesNoStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool flag ? (flag ? "Yes" : "No") : string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value as string == "Yes";
		}
	}
}
