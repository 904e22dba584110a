using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes.LocalizedEnumConverters
{
	/// <summary>
	/// Any enum value as report text: the text of its <see cref="DescriptionAttribute"/> where it has one,
	/// else the name of the value.
	/// </summary>
	public class GenericEnumConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is Enum enumValue))
			{
				return string.Empty;
			}

			string name = enumValue.ToString();
			var field = enumValue.GetType().GetField(name);
			var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
			return description?.Description ?? name;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return targetType.IsEnum && value is string text ? Enum.Parse(targetType, text) : null;
		}
	}
}
