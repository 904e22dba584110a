/*
 * Formats int values as plain text and parses text into ints for a number control. The parameters
 * and unit arguments are ignored in both directions, so no unit conversion ever takes place.
 */
namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
    using PrideZa.PropertyGrid.Common;
    using PrideZa.PropertyGrid.Controls.Properties;
    using PrideZa.PropertyGrid.DataAccess;
    using SyneLin.Common;
    using LanguageExt;
    using System.Globalization;
    using System.Threading;

    public class IntegerSpecificOperations : INumberControl_TypeSpecificOperations<int>
    {
        #region Public Methods and Operators

        public string GetTextInternal(PropertyParameters parameters, int singleValue, TypeUnit defaultUnitType)
        {
            return singleValue.ToString();
        }

        public Either<int, ValidationResult> GetValue(PropertyParameters parameters, string textValue, TypeUnit defaultUnitType)
        {
            return ParseValue(textValue);
        }
        #endregion

        #region Methods

        private static Either<int, ValidationResult> ParseValue(string textValue)
        {
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            int parsedValue;
            // No decimal point is allowed, so "1.5" is invalid, while group separators and an
            // exponent are accepted. Text outside the int range fails to parse and gives the
            // invalid-value result.
            bool parsed = int.TryParse(
                    textValue,
                    NumberStyles.AllowLeadingWhite
                    | NumberStyles.AllowTrailingWhite
                    | NumberStyles.AllowLeadingSign
                    | NumberStyles.AllowThousands
                    | NumberStyles.AllowExponent,
                    cultureInfo,
                    out parsedValue);
            if (parsed)
            {
                return parsedValue;
            }

            return new ValidationResult(new ValidationError(Resources.InvalidValue));
        }
        #endregion
    }
}
