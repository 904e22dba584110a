/*
 * Three sealed classes each hold a static readonly field of their own type; nothing assigns these
 * fields, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapList
    {
        internal static readonly BitmapList reasonCache;
    }

    internal sealed class BitmapListImageSerializer
    {
        internal static readonly BitmapListImageSerializer reasonCache;
    }

    internal sealed class BitmapListWindowDictionary
    {
        internal static readonly BitmapListWindowDictionary reasonCache;
    }
}
