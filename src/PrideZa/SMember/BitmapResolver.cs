/*
 * Declares four sealed classes, each with a static readonly field typed as the declaring class;
 * such a field is settable only by an initializer or static constructor, and with neither present,
 * all four fields stay null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapResolver
    {
        protected internal static readonly BitmapResolver reasonCache;
    }

    internal sealed class BitmapResolverAspectSerializer
    {
        protected internal static readonly BitmapResolverAspectSerializer reasonCache;
    }

    internal sealed class BitmapResolverImageSerializer
    {
        internal static readonly BitmapResolverImageSerializer reasonCache;
    }

    internal sealed class BitmapResolverWindowDictionary
    {
        protected internal static readonly BitmapResolverWindowDictionary reasonCache;
    }
}
