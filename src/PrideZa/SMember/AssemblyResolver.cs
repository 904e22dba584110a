/*
 * Three sealed classes each hold a static readonly field of their own type; no initializer or
 * static constructor is declared, so all three fields read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyResolver
    {
        protected internal static readonly AssemblyResolver reasonCache;
    }

    internal sealed class AssemblyResolverImageSerializer
    {
        protected internal static readonly AssemblyResolverImageSerializer reasonCache;
    }

    internal sealed class AssemblyResolverWindowDictionary
    {
        protected internal static readonly AssemblyResolverWindowDictionary reasonCache;
    }
}
