/*
 * Declares four sealed classes, each with a static readonly field typed as the declaring class; a
 * static readonly field can only be set by an initializer or static constructor, none exists here,
 * so every field is null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyTable
    {
        protected internal static readonly AssemblyTable reasonCache;
    }

    internal sealed class AssemblyTableAspectSerializer
    {
        internal static readonly AssemblyTableAspectSerializer reasonCache;
    }

    internal sealed class AssemblyTableImageSerializer
    {
        protected internal static readonly AssemblyTableImageSerializer reasonCache;
    }

    internal sealed class AssemblyTableWindowDictionary
    {
        protected internal static readonly AssemblyTableWindowDictionary reasonCache;
    }
}
