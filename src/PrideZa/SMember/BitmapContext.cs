/*
 * Declares three sealed classes, each holding one self-typed static readonly field; with nothing
 * assigning these fields, each stays at null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapContext
    {
        protected internal static readonly BitmapContext reasonCache;
    }

    internal sealed class BitmapContextImageSerializer
    {
        protected internal static readonly BitmapContextImageSerializer reasonCache;
    }

    internal sealed class BitmapContextWindowDictionary
    {
        protected internal static readonly BitmapContextWindowDictionary reasonCache;
    }
}
