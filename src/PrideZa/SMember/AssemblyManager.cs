/*
 * Declares four sealed classes, each with one static readonly field typed as the declaring class;
 * readonly static fields can only be set by an initializer or static constructor, and none is
 * present, so all four read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyManager
    {
        internal static readonly AssemblyManager reasonCache;
    }

    internal sealed class AssemblyManagerAspectSerializer
    {
        internal static readonly AssemblyManagerAspectSerializer reasonCache;
    }

    internal sealed class AssemblyManagerImageSerializer
    {
        protected internal static readonly AssemblyManagerImageSerializer reasonCache;
    }

    internal sealed class AssemblyManagerWindowDictionary
    {
        protected internal static readonly AssemblyManagerWindowDictionary reasonCache;
    }
}
