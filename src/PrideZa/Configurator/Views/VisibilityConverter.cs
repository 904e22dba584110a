using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace PrideZa.Configurator.Views
{
	/// <summary>true as Visible, anything else as Collapsed.</summary>
	public class VisibilityConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool visible && visible ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is Visibility visibility && visibility == Visibility.Visible;
		}
	}
}
