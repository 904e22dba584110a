/*
 * Converts double values to display text and parses text back into doubles for a number control,
 * using unit-conversion callbacks stored in the property parameters. Both directions check the
 * parameters in the same order: a plain converter first, then a unit-explicit converter used only
 * when a unit other than None applies, then culture-based formatting or parsing. A failed
 * conversion comes back as a ValidationResult carrying the invalid-value message instead of
 * throwing.
 */
namespace PrideZa.PropertyGrid.Controls.Controls.ViewModels
{
    using PrideZa.PropertyGrid.Common;
    using PrideZa.PropertyGrid.Controls.Properties;
    using PrideZa.PropertyGrid.DataAccess;
    using PrideZa.PropertyGrid.Toolkit.Units;
    using SyneLin.Common;
    using LanguageExt;
    using System;
    using System.Globalization;
    using System.Threading;

    public class DoubleSpecificOperations : INumberControl_TypeSpecificOperations<double>
    {
        #region Public Methods and Operators

        public string GetTextInternal(PropertyParameters parameters, double singleValue, TypeUnit defaultUnitType)
        {
            // A plain converter wins outright, and the unit and DecimalDigits settings are then
            // ignored.
            if (parameters.TryGet(UnitParameters.UnitConvert, out Func<double, string> unitConvert))
            {
                return unitConvert(singleValue);
            }

            // The Unit parameter overrides defaultUnitType, and with TypeUnit.None the explicit
            // converter is skipped even if one is supplied.
            if (parameters.TryGet(UnitParameters.ExplicitUnitConvert, out Func<TypeUnit, double, string> unitConvertExplicit)
                && parameters.Get(UnitParameters.Unit, defaultUnitType) != TypeUnit.None)
            {
                return unitConvertExplicit(parameters.Get(UnitParameters.Unit, defaultUnitType), singleValue);
            }

            // Values accepted by this check are written with F1 in the current culture, e.g. 0.0
            // or 0,0, rather than the G output below.
            if (CI.Extension.IsZero(singleValue))
            {
                return 0.0.ToString("F1", CultureInfo.CurrentCulture);
            }

            // DecimalDigits sets the G precision in significant digits, defaulting to 6, so
            // 3.14159265 becomes 3.14159; formatting uses the current culture.
            return singleValue.ToString("G" + parameters.Get(PresentationParameters.DecimalDigits, 6));
        }

        public Either<double, ValidationResult> GetValue(PropertyParameters parameters, string textValue, TypeUnit defaultUnitType)
        {
            if (parameters.TryGet(UnitParameters.UnitConvertBack, out Func<string, double?> unitConvertBack))
            {
                // A converter that returns null becomes the invalid-value validation result.
                return ConvertValue(textValue, unitConvertBack);
            }

            if (parameters.TryGet(
                    UnitParameters.ExplicitUnitConvertBack,
                    out Func<TypeUnit, string, double?> unitConvertBackExplicit)
                && parameters.Get(UnitParameters.Unit, defaultUnitType) != TypeUnit.None)
            {
                double? value = unitConvertBackExplicit(
                    parameters.Get(UnitParameters.Unit, defaultUnitType),
                    textValue);

                if (!value.HasValue)
                {
                    return new ValidationResult(new ValidationError(Resources.InvalidValue));
                }

                return value.Value;
            }

            // Without any converter the text must be a bare number, so a unit suffix such as "5
            // mm" is rejected.
            return ParseValue(textValue);
        }
        #endregion

        #region Methods

        private static Either<double, ValidationResult> ConvertValue(string textValue, Func<string, double?> convertBack)
        {
            double? value = convertBack(textValue);
            if (!value.HasValue)
            {
                return new ValidationResult(new ValidationError(Resources.InvalidValue));
            }

            return value.Value;
        }

        private static Either<double, ValidationResult> ParseValue(string textValue)
        {
            CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            double parsedValue;
            // Whitespace, a leading sign, a decimal point, group separators and an exponent are
            // allowed, so in en-US " -1,234.5e2 " gives -123450, while currency symbols,
            // parentheses or a trailing sign fail.
            bool parsed = double.TryParse(
                    textValue,
                    NumberStyles.AllowLeadingWhite
                    | NumberStyles.AllowTrailingWhite
                    | NumberStyles.AllowLeadingSign
                    | NumberStyles.AllowDecimalPoint
                    | NumberStyles.AllowThousands
                    | NumberStyles.AllowExponent,
                    cultureInfo,
                    out parsedValue);

            if (!parsed)
            {
                return new ValidationResult(new ValidationError(Resources.InvalidValue));
            }
            return parsedValue;
        }
        #endregion
    }
}
