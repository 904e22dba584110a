/*
 * Three sealed classes, each with a self-typed static readonly field that nothing assigns, so each
 * field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapScope
    {
        internal static readonly BitmapScope reasonCache;
    }

    internal sealed class BitmapScopeImageSerializer
    {
        internal static readonly BitmapScopeImageSerializer reasonCache;
    }

    internal sealed class BitmapScopeWindowDictionary
    {
        internal static readonly BitmapScopeWindowDictionary reasonCache;
    }
}
