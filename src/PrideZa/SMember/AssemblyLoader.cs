/*
 * Three sealed classes each hold a static readonly field of their own type; as no initializer or
 * static constructor exists, each field remains null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyLoader
    {
        protected internal static readonly AssemblyLoader reasonCache;
    }

    internal sealed class AssemblyLoaderImageSerializer
    {
        protected internal static readonly AssemblyLoaderImageSerializer reasonCache;
    }

    internal sealed class AssemblyLoaderWindowDictionary
    {
        protected internal static readonly AssemblyLoaderWindowDictionary reasonCache;
    }
}
