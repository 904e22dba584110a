/*
 * Three sealed classes, each declaring a static readonly field typed as itself; no initializer or
 * static constructor assigns it, so every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapCollection
    {
        internal static readonly BitmapCollection reasonCache;
    }

    internal sealed class BitmapCollectionImageSerializer
    {
        protected internal static readonly BitmapCollectionImageSerializer reasonCache;
    }

    internal sealed class BitmapCollectionWindowDictionary
    {
        protected internal static readonly BitmapCollectionWindowDictionary reasonCache;
    }
}
