/*
 * Three sealed classes each carry a self-typed static readonly field; no initializer or static
 * constructor sets it, so every field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapProvider
    {
        internal static readonly BitmapProvider reasonCache;
    }

    internal sealed class BitmapProviderImageSerializer
    {
        protected internal static readonly BitmapProviderImageSerializer reasonCache;
    }

    internal sealed class BitmapProviderWindowDictionary
    {
        protected internal static readonly BitmapProviderWindowDictionary reasonCache;
    }
}
