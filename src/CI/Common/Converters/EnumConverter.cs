using System;
using System.Globalization;
using System.Windows.Data;

namespace CI.Common.Converters
{
	/// <summary>An enum value as its name, and a name back as the value of the target enum type.</summary>
	public class EnumConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value?.ToString() ?? string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is string name && targetType.IsEnum ? Enum.Parse(targetType, name) : Binding.DoNothing;
		}
	}
}
