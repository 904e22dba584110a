/*
 * A WPF value converter that turns a weld thickness into display text with symbols chosen by the
 * weld type flags. ThicknessUnitConverter produces the thickness text. The weld type is then
 * tested in a fixed order: eDouble, IsPJP, eButt, then everything else. The matching pattern wraps
 * the text. The contact variant adds downward arrows to each symbol, while the butt pattern stays
 * bare in both variants.
 */
using CI.Common.UnitConverters;
using SyneLin.Connections.Data;
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrideZa.Connections.Report.Converters
{
    public class WeldThicknessConverter : IValueConverter
    {
        /// <summary>
        /// The same character starts the IsPJP format strings below.
        /// </summary>
        internal const char SymbolForPJP = 'Ч';

        private readonly WeldTypeCode weldType;

        private readonly bool weldContact;

        private readonly ThicknessUnitConverter thicknessConverter = new ThicknessUnitConverter();


        public WeldThicknessConverter(WeldTypeCode weldType)
        {
            this.weldType = weldType;
        }

        public WeldThicknessConverter(WeldTypeCode weldType, bool weldContact)
        {
            this.weldType = weldType;
            this.weldContact = weldContact;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With the parameter "signOnly", the converted thickness is returned without weld
            // symbols, even when the weld type is eNone.
            if (parameter != null && parameter.ToString() == "signOnly")
            {
                return thicknessConverter.Convert(value, typeof(string), parameter, culture);
            }

            if (!weldContact)
            {
                if (value is double)
                {
                    // weld does not exist
                    if (weldType == WeldTypeCode.eNone)
                    {
                        return "-";
                    }

                    string format;
                    // Order matters: a type carrying both the eDouble and eButt flags gets the
                    // double symbol, because eDouble is tested first.
                    if (weldType.HasFlag(WeldTypeCode.eDouble))
                    {
                        format = "◢ {0} ◣";
                    }
                    else if(weldType.IsPJP())
                    {
                        format = "Ч {0}";
                    }
                    else if (weldType.HasFlag(WeldTypeCode.eButt))
                    {
                        format = "{0}";
                    }
                    else
                    {
                        format = "◢ {0}";
                    }

                    // If the thickness converter returns "5" and the type has eDouble, the result
                    // is "◢ 5 ◣".
                    return string.Format(format, thicknessConverter.Convert(value, typeof(string), parameter, culture));
                }
            }
            else
            {
                if (value is double)
                {
                    // weld does not exist
                    if (weldType == WeldTypeCode.eNone)
                    {
                        return "-";
                    }

                    string format;
                    if (weldType.HasFlag(WeldTypeCode.eDouble))
                    {
                        format = "◢⬇ {0} ⬇◣";
                    }
                    else if (weldType.IsPJP())
                    {
                        format = "Ч⬇ {0}";
                    }
                    else if (weldType.HasFlag(WeldTypeCode.eButt))
                    {
                        format = "{0}";
                    }
                    else
                    {
                        format = "◢⬇ {0}";
                    }

                    return string.Format(format, thicknessConverter.Convert(value, typeof(string), parameter, culture));
                }
            }

            // Reached in either branch when the value is not a double, for example null or an int.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way, so binding back throws.
            throw new NotSupportedException();
        }
    }
}
