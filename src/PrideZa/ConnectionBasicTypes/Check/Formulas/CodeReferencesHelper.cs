using System.Resources;
using System.Text;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    public static partial class CodeReferencesHelper
    {
        /// <summary>
        ///     Returns localization of the formal codeReferenceString and translatedSpecifications from the Resx file. It will
        ///     always keep the order of translatedSpecifications.
        /// <para>
        ///     Example:
        ///     Assume the Resx file for one of the codes is {CultureInfo.GetCultureInfo("de-DE")} and it contains the
        ///     specificationAndCodeReference
        ///     <example>"3.8.3.2 Bond between weld metal and base metal: GetSpecificationWithCodeReference_8_2_6_3</example>
        ///     Wrote the method
        ///     GetSpecificationAndCodeReference(CodeReferenceManager, "GetSpecificationWithCodeReference_8_2_6_3",
        ///     "3.2.6.3."). The outcome will be:
        ///     <example>"3.2.6.3 Bond between weld metal and base metal"</example>
        /// </para>
        /// </summary>
        /// <param name="codeReferenceManager">Resource manager of specific code</param>
        /// <param name="codeReferenceString">Shortened string of Resx file for the Name</param>
        /// <param name="translatedSpecifications">All specifications, which should be in the main text will be keep in the order</param>
        /// <returns>Returns the main text from the Resx file with specifications in the prescribed places</returns>
        public static string GetCodeReferenceString(ResourceManager codeReferenceManager, string codeReferenceString, params string[] translatedSpecifications)
        {
            // A null manager, an empty key or a missing resource all yield an empty string, never
            // null.
            if (codeReferenceManager != null && !string.IsNullOrEmpty(codeReferenceString))
            {
                var outcome = codeReferenceManager.GetString(codeReferenceString);
                if (outcome != null)
                {
                    var format = outcome;
                    var args = translatedSpecifications;
                    // The resource text is a composite format. Each {n} placeholder takes
                    // translatedSpecifications[n] in order, so a placeholder index past the
                    // supplied count throws FormatException.
                    return string.Format(format, args);
                }
            }
            return string.Empty;
        }
    }
}
