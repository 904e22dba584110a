/*
 * Declares three sealed classes, each with a static readonly field typed as the class; no code
 * sets these fields, so each holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapDesigner
    {
        internal static readonly BitmapDesigner reasonCache;
    }

    internal sealed class BitmapDesignerImageSerializer
    {
        protected internal static readonly BitmapDesignerImageSerializer reasonCache;
    }

    internal sealed class BitmapDesignerWindowDictionary
    {
        protected internal static readonly BitmapDesignerWindowDictionary reasonCache;
    }
}
