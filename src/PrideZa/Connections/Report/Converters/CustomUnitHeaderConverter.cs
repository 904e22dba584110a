using System;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.Connections.Report.Converters
{
	/// <summary>
	/// Header converter of a report table column whose unit is not one of the unit converters (a
	/// currency, currency per mass): the header followed by the unit in brackets, "Cost [EUR]".
	/// </summary>
	public class CustomUnitHeaderConverter : IValueConverter
	{
		private readonly string unit;

		public CustomUnitHeaderConverter(string unit)
		{
			this.unit = unit;
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string header = System.Convert.ToString(value, culture);
			return string.IsNullOrEmpty(unit) ? header : $"{header} [{unit}]";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
