/*
 * Turns an AmericanSubcode value bound in WPF into code-reference text. The converter parameter is
 * a resource key, which is looked up in the AISC10, AISC16 or AISC22 resource set chosen by the
 * subcode's edition. The static Converter property hands out one shared instance, and conversion
 * runs one way only.
 */
using SyneLin.WsLibCssService;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace ConModeler.ConnectionPlugIn.View.AISC
{
    public class AmericanSubcodeResolver : IValueConverter
    {
        static IValueConverter converter = null;

        public AmericanSubcodeResolver()
        {
        }
        public static IValueConverter Converter
        {
            // The instance is created on first read and then reused; it holds no state, so one
            // instance can serve every binding.
            get { return converter ?? (converter = new AmericanSubcodeResolver()); }
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is AmericanSubcode)
            {
                var subcode = (AmericanSubcode)value;
                // A non-string or null parameter gives no key, so the call falls through to
                // Binding.DoNothing.
                string parameterString = parameter as string;
                if (parameterString != null)
                {
                    // The LRFD and ASD variants of one edition read the same resource set, so only
                    // the edition picks the text.
                    switch (subcode)
                    {
                        case AmericanSubcode.Aisc10360LrfdAisc3132:
                        case AmericanSubcode.Aisc10360AsdAisc3122:
                            // ResourceManager.GetString returns null when the key is absent, so a
                            // bad key shows as empty in the target.
                            return ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10.ResourceManager.GetString(parameterString);
                        case AmericanSubcode.Aisc16360LrfdAisc3142:
                        case AmericanSubcode.Aisc16360AsdAisc3142:
                            return ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC16.ResourceManager.GetString(parameterString);
                        case AmericanSubcode.Aisc22360LrfdAisc36022:
                        case AmericanSubcode.Aisc22360AsdAisc36022:
                            return ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC22.ResourceManager.GetString(parameterString);
                        default:
                            // Any other subcode clears the target with empty text instead of
                            // leaving its old value.
                            return string.Empty;
                    }
                }
            }

            // Binding.DoNothing leaves the bound target unchanged when the value is not a subcode
            // or the parameter is missing.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only source-to-target conversion is supported; a two-way binding would throw here.
            throw new NotImplementedException();
        }
    }
}
