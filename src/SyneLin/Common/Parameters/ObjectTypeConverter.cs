/*
 * Translates one bound value by using its text as a resource name in the binding culture. Without
 * a matching resource the text itself is shown, and a null value, whose ToString throws, gives
 * "???".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SyneLin.Common.Parameters
{
    [ValueConversion(typeof(string), typeof(string))]
    internal class ObjectTypeConverter :  IValueConverter
	{
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
			{
				var type = PrideZa.Translation.Resources.ResourceManager.GetString( value.ToString(), culture );
				return string.Format("{0}", type != null ? type : value.ToString());
            }
            catch (Exception)
            { }

            return "???";
        }

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
