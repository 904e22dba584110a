/*
 * Turns a bound CanadianCodeEdition into text for WPF, one way only: the converter parameter is a
 * resource key, read from the resources matching that edition.
 */
using System;
using System.Windows;
using System.Windows.Data;
using SyneLin.WsLibCssService;
using ConModeler.Report.HtmlReport.Resources.CodeReferences;

namespace ConModeler.ConnectionPlugIn.View.Canada
{
	public class CanadianCodeEditionResolver : IValueConverter
	{
		private static IValueConverter converter;

		public static IValueConverter Converter
		{
			get
			{
				// Built on the first read and reused after that.
				return converter ?? (converter = new CanadianCodeEditionResolver());
			}
		}

		#region Implementation of IValueConverter

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{

			if (value is CanadianCodeEdition)
			{
				var ccov = (CanadianCodeEdition)value;
				var propName = parameter as string;

				if (propName != null)
				{
					switch (ccov)
					{
						case CanadianCodeEdition.CSA_S16_2014_C1_2016:
							return CSA_S16_14.ResourceManager.GetString(propName);
						case CanadianCodeEdition.CSA_S16_2019_C1_2021:
							return CSA_S16_19.ResourceManager.GetString(propName);
						default:
							// Any other edition gives an empty string, not DoNothing.
							return string.Empty;
					}
				}
			}
			// A value that is not an edition, or a parameter that is not a string, leaves the
			// target unchanged.
			return Binding.DoNothing;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
