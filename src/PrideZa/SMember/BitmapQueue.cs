/*
 * Declares three sealed classes whose static readonly fields are typed as themselves and never
 * assigned, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapQueue
    {
        protected internal static readonly BitmapQueue reasonCache;
    }

    internal sealed class BitmapQueueImageSerializer
    {
        internal static readonly BitmapQueueImageSerializer reasonCache;
    }

    internal sealed class BitmapQueueWindowDictionary
    {
        internal static readonly BitmapQueueWindowDictionary reasonCache;
    }
}
