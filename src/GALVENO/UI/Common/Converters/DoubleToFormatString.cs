using System;
using System.Globalization;
using System.Windows.Data;

namespace GALVENO.UI.Common.Converters
{
  /// <summary>
  /// convert double value into string with defined format
  /// </summary>
  [ValueConversion(typeof (double), typeof (string))]
  public class DoubleToFormatString : IValueConverter
  {
    public DoubleToFormatString()
    {
    }

    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <param name="value">The value that is produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value.If the method returns null, the valid null value is used.
    /// </returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A non-string parameter is treated the same as no format.
      var lFormat = parameter as string;
      // The cast throws if the bound value is null or not a boxed double, including int or float
      // values.
      var lValue = (double)value;

      // Without a format the value's own ToString is used, giving the default numeric text.
      if(lFormat == null)
        return value.ToString();
      // The format uses the current thread culture, not the culture argument, so 1234.5 with "N1"
      // may show as "1,234.5" or "1 234,5".
      return lValue.ToString(lFormat);
    }

    /// <summary>
    /// Converting back is not supported.
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// Never returns.
    /// </returns>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // One-way converter; bindings that write back to the source will fail.
      throw new NotSupportedException();
    }
  }
}
