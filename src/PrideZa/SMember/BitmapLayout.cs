/*
 * Declares three sealed classes with static readonly fields typed as themselves; no initializer or
 * static constructor sets them, so they hold null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapLayout
    {
        internal static readonly BitmapLayout reasonCache;
    }

    internal sealed class BitmapLayoutImageSerializer
    {
        internal static readonly BitmapLayoutImageSerializer reasonCache;
    }

    internal sealed class BitmapLayoutWindowDictionary
    {
        protected internal static readonly BitmapLayoutWindowDictionary reasonCache;
    }
}
