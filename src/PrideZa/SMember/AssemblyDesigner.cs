/*
 * Three sealed classes, each holding a static readonly field of its own type; no initializer or
 * static constructor sets these fields, so each stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyDesigner
    {
        protected internal static readonly AssemblyDesigner reasonCache;
    }

    internal sealed class AssemblyDesignerImageSerializer
    {
        protected internal static readonly AssemblyDesignerImageSerializer reasonCache;
    }

    internal sealed class AssemblyDesignerWindowDictionary
    {
        internal static readonly AssemblyDesignerWindowDictionary reasonCache;
    }
}
