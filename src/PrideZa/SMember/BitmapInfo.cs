/*
 * Declares three sealed classes, each with a static readonly field of its own type; without an
 * initializer or static constructor, each field keeps its default null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapInfoAspectSerializer
    {
        protected internal static readonly BitmapInfoAspectSerializer reasonCache;
    }

    internal sealed class BitmapInfoImageSerializer
    {
        protected internal static readonly BitmapInfoImageSerializer reasonCache;
    }

    internal sealed class BitmapInfoWindowDictionary
    {
        internal static readonly BitmapInfoWindowDictionary reasonCache;
    }
}
