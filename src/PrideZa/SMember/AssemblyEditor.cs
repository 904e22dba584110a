/*
 * Declares three sealed classes with a static readonly field of their own type; because no
 * initializer or static constructor exists, every field keeps its default null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyEditorAspectSerializer
    {
        internal static readonly AssemblyEditorAspectSerializer reasonCache;
    }

    internal sealed class AssemblyEditorImageSerializer
    {
        internal static readonly AssemblyEditorImageSerializer reasonCache;
    }

    internal sealed class AssemblyEditorWindowDictionary
    {
        protected internal static readonly AssemblyEditorWindowDictionary reasonCache;
    }
}
