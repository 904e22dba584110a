/*
 * Three sealed classes each carry a static readonly field of their own type; since neither an
 * initializer nor a static constructor is declared, all three fields read null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapConverterAspectSerializer
    {
        internal static readonly BitmapConverterAspectSerializer reasonCache;
    }

    internal sealed class BitmapConverterImageSerializer
    {
        internal static readonly BitmapConverterImageSerializer reasonCache;
    }

    internal sealed class BitmapConverterWindowDictionary
    {
        protected internal static readonly BitmapConverterWindowDictionary reasonCache;
    }
}
