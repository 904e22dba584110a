/*
 * Looks up the display name for an object id in a two-value WPF multi-binding: the first value is
 * the id and the second is a dictionary of object descriptions. ConvertBack returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace SyneLin.Common.Parameters
{
    [ValueConversion(typeof(string), typeof(string))]
    internal class ObjectIdNameConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var objectDescriptions = value[1] as IDictionary<string, ObjectWithParamsDesc>;
                if (objectDescriptions == null)
                    return string.Empty;

                var objId = value[0].ToString();
                // Keys are ignored; each entry matches on PropertyType followed by ObjectId, so
                // "Node" and 12 match the id "Node12". With no match, FirstOrDefault gives a
                // default pair whose Value is null.
                var result = objectDescriptions.FirstOrDefault(d => d.Value.PropertyType + d.Value.ObjectId == objId);
                return result.Value == null ? string.Empty : result.Value.Name;
            }
            catch (Exception)
            { }

            // Reached when a bound value is missing or null and indexing or ToString threw.
            return "???";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
