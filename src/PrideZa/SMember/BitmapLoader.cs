/*
 * Declares three sealed classes, each with a self-typed static readonly field; lacking
 * initializers and static constructors, every field stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapLoader
    {
        protected internal static readonly BitmapLoader reasonCache;
    }

    internal sealed class BitmapLoaderImageSerializer
    {
        internal static readonly BitmapLoaderImageSerializer reasonCache;
    }

    internal sealed class BitmapLoaderWindowDictionary
    {
        protected internal static readonly BitmapLoaderWindowDictionary reasonCache;
    }
}
