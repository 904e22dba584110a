/*
 * Three sealed classes each declare a self-typed static readonly field; no initializer or static
 * constructor sets it, so it reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyService
    {
        internal static readonly AssemblyService reasonCache;
    }

    internal sealed class AssemblyServiceImageSerializer
    {
        internal static readonly AssemblyServiceImageSerializer reasonCache;
    }

    internal sealed class AssemblyServiceWindowDictionary
    {
        protected internal static readonly AssemblyServiceWindowDictionary reasonCache;
    }
}
