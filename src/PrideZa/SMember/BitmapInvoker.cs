/*
 * Three sealed classes, each carrying a self-typed static readonly field that nothing assigns, so
 * every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapInvoker
    {
        protected internal static readonly BitmapInvoker reasonCache;
    }

    internal sealed class BitmapInvokerImageSerializer
    {
        internal static readonly BitmapInvokerImageSerializer reasonCache;
    }

    internal sealed class BitmapInvokerWindowDictionary
    {
        protected internal static readonly BitmapInvokerWindowDictionary reasonCache;
    }
}
