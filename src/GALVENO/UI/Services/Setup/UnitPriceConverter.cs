using System;
using System.Globalization;
using System.Windows.Data;
using System.Threading;

namespace GALVENO.UI.Services.Setup
{
	/// <summary>
	/// Extends IValueConverter to get curency sign in additon to value
	/// </summary>
	[ValueConversion(typeof(double), typeof(string))]
    public class UnitPriceConverter : IValueConverter
    {
		string currencySign = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public UnitPriceConverter()
		{

		}

        /// <summary>
        /// Constructor with currency sign
        /// </summary>
        public UnitPriceConverter(string currencySign)
        {
			this.currencySign = currencySign;
        }

		/// <summary>
		/// Implementation of the Convert method for the IValueConverter interface specific for convertion of Unit Price.
		/// </summary>
		/// <param name="value">The double value of the price of unit price to be converted.</param>
		/// <param name="targetType">The type of the target property, as a type reference.</param>
		/// <param name="parameter">The parameter indication what should be converted "signOnly" and "htmlSign" does convert only currency sign and other values including null convert value of double.</param>
		/// <param name="culture">The culture to use in the converter. This is separate from the <paramref name="targetType"/> parameter because a type can apply to multiple cultures.</param>
		/// <returns>Returns formatted double value of Unit Price if <paramref name="parameter"/> is not equal to "signOnly" or "htmlSign", in other cases returns currency sign. In case void <paramref name="value"/> returns string.Empty</returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return string.Empty;

			// The culture WPF passes in is replaced by the thread culture, so the binding's
			// ConverterCulture or the element's language has no effect here.
			culture = Thread.CurrentThread.CurrentCulture;

			if (parameter != null)
			{
				// "signOnly" and "htmlSign" both return the same currency sign; any other
				// parameter value falls through to number formatting.
				if (parameter.ToString() == "signOnly" || parameter.ToString() == "htmlSign")
                {
					if (currencySign == null)
						return string.Empty;

					return currencySign;
                }
			}

			// Thread.CurrentCulture is never null, so in practice the culture-specific branch
			// below is the one that runs.
			if (culture == null)
				return ((double)value).ToString("F2");

			// The cast throws InvalidCastException for anything other than a boxed double,
			// including int or decimal. For example, 3.456 in de-DE gives "3,46".
			return ((double)value).ToString("F2", culture);

		}

		/// <summary>
		/// Implementation of the ConvertBack method for the IValueConverter interface.
		/// </summary>
		/// <param name="value">The text to be parsed into a double value.</param>
		/// <param name="targetType">The type of the target property, as a type reference.</param>
		/// <param name="parameter">Interface parameter, not used in this method.</param>
		/// <param name="culture">The culture to use in the converter. This is separate from the <paramref name="targetType"/> parameter because a type can apply to multiple cultures.</param>
		/// <returns>Returns the parsed double value, or the <paramref name="value"/> given unchanged if it can not be parsed.</returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
            // A null value throws NullReferenceException here.
            string stringValue = value.ToString();
			culture = Thread.CurrentThread.CurrentCulture;

            // NumberStyles.Float already includes leading/trailing white, leading sign, decimal
            // point and exponent; AllowThousands is the only flag it adds. With en-US, "1,234.50"
            // parses to 1234.5.
            if (Double.TryParse(stringValue, NumberStyles.AllowLeadingSign | NumberStyles.Float | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingWhite
                | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, culture, out double parsedValue))
            {
                return parsedValue;
            }
			// On a failed parse the raw text goes back to the binding, where conversion to the
			// source type fails and the field shows a validation error.
			return value;
		}
	}
}
