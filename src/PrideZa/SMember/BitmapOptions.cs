/*
 * Declares three sealed classes holding static readonly fields of their own types; with no
 * initializer or static constructor, each remains null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapOptions
    {
        protected internal static readonly BitmapOptions reasonCache;
    }

    internal sealed class BitmapOptionsImageSerializer
    {
        internal static readonly BitmapOptionsImageSerializer reasonCache;
    }

    internal sealed class BitmapOptionsWindowDictionary
    {
        protected internal static readonly BitmapOptionsWindowDictionary reasonCache;
    }
}
