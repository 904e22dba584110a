/*
 * Three sealed classes each declare a self-typed static readonly field; nothing initializes these
 * fields, so every one holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapHelper
    {
        internal static readonly BitmapHelper reasonCache;
    }

    internal sealed class BitmapHelperImageSerializer
    {
        internal static readonly BitmapHelperImageSerializer reasonCache;
    }

    internal sealed class BitmapHelperWindowDictionary
    {
        protected internal static readonly BitmapHelperWindowDictionary reasonCache;
    }
}
