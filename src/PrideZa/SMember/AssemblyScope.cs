/*
 * Declares three sealed classes with self-typed static readonly fields that nothing assigns, so
 * each field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyScope
    {
        protected internal static readonly AssemblyScope reasonCache;
    }

    internal sealed class AssemblyScopeImageSerializer
    {
        internal static readonly AssemblyScopeImageSerializer reasonCache;
    }

    internal sealed class AssemblyScopeWindowDictionary
    {
        protected internal static readonly AssemblyScopeWindowDictionary reasonCache;
    }
}
