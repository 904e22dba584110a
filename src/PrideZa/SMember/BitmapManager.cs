/*
 * Three sealed classes, each declaring one static readonly field typed as the class; no code
 * assigns these fields, so all read null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapManager
    {
        protected internal static readonly BitmapManager reasonCache;
    }

    internal sealed class BitmapManagerImageSerializer
    {
        internal static readonly BitmapManagerImageSerializer reasonCache;
    }

    internal sealed class BitmapManagerWindowDictionary
    {
        protected internal static readonly BitmapManagerWindowDictionary reasonCache;
    }
}
