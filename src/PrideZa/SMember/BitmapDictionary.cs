/*
 * Three sealed classes, each with a self-typed static readonly field; lacking an initializer or
 * static constructor, every field remains null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapDictionary
    {
        internal static readonly BitmapDictionary reasonCache;
    }

    internal sealed class BitmapDictionaryImageSerializer
    {
        protected internal static readonly BitmapDictionaryImageSerializer reasonCache;
    }

    internal sealed class BitmapDictionaryWindowDictionary
    {
        protected internal static readonly BitmapDictionaryWindowDictionary reasonCache;
    }
}
