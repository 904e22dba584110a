/*
 * Declares three sealed classes whose static readonly fields are typed as themselves; nothing
 * assigns them, so every read yields null.
 */
namespace PrideZa.SMember
{
    internal sealed class BitmapEditor
    {
        protected internal static readonly BitmapEditor reasonCache;
    }

    internal sealed class BitmapEditorImageSerializer
    {
        internal static readonly BitmapEditorImageSerializer reasonCache;
    }

    internal sealed class BitmapEditorWindowDictionary
    {
        protected internal static readonly BitmapEditorWindowDictionary reasonCache;
    }
}
