/*
 * Three sealed classes, each with one static readonly field typed as itself and set by no
 * initializer or static constructor, so it stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyType
    {
        internal static readonly AssemblyType reasonCache;
    }

    internal sealed class AssemblyTypeImageSerializer
    {
        internal static readonly AssemblyTypeImageSerializer reasonCache;
    }

    internal sealed class AssemblyTypeWindowDictionary
    {
        protected internal static readonly AssemblyTypeWindowDictionary reasonCache;
    }
}
