/*
 * Shows the bracketed, translated PropertyType of the description whose PropertyType plus ObjectId
 * equals the first bound value, searched in the dictionary given as the second value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SyneLin.Common.Parameters
{
    [ValueConversion(typeof(string), typeof(string))]
    internal class ObjectIdTypeConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var objEnum = value[1] as IDictionary<string, ObjectWithParamsDesc>;
                if (objEnum == null)
                    return string.Empty;

                var objId = value[0].ToString();
                var result = objEnum.FirstOrDefault(d => d.Value.PropertyType + d.Value.ObjectId == objId);
                if (result.Value == null)
                    return string.Empty;

                // PropertyType is checked for null before the resource lookup, which rejects a
                // null name. A missing resource returns null, and the raw type is used instead, so
                // an untranslated "Node" shows as "[Node]".
                var type = result.Value.PropertyType == null ? "N/A" : PrideZa.Translation.Resources.ResourceManager.GetString( result.Value.PropertyType );

                return string.Format("[{0}]", type ?? result.Value.PropertyType);
            }
            catch (Exception)
            { }

            // Any exception, such as a null first value, is shown as "???".
            return "???";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
