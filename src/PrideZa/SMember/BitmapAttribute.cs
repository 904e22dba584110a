/*
 * Declares four sealed classes, each with a static readonly field of its own type; BitmapAttribute
 * has two such fields, and since no initializer or static constructor exists, all of them hold
 * null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapAttribute
    {
        protected internal static readonly BitmapAttribute reasonCache;
        /// <summary>
        /// Independent of reasonCache, though of the same type; it is likewise left null.
        /// </summary>
        internal static readonly BitmapAttribute captionCache;
    }

    internal sealed class BitmapAttributeAspectSerializer
    {
        protected internal static readonly BitmapAttributeAspectSerializer reasonCache;
    }

    internal sealed class BitmapAttributeImageSerializer
    {
        protected internal static readonly BitmapAttributeImageSerializer reasonCache;
    }

    internal sealed class BitmapAttributeWindowDictionary
    {
        protected internal static readonly BitmapAttributeWindowDictionary reasonCache;
    }
}
