/*
 * Three sealed classes each hold a self-typed static readonly field; no initializer or static
 * constructor assigns them, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyToken
    {
        internal static readonly AssemblyToken reasonCache;
    }

    internal sealed class AssemblyTokenImageSerializer
    {
        protected internal static readonly AssemblyTokenImageSerializer reasonCache;
    }

    internal sealed class AssemblyTokenWindowDictionary
    {
        internal static readonly AssemblyTokenWindowDictionary reasonCache;
    }
}
