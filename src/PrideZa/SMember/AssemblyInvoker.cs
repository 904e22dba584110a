/*
 * Three sealed classes, each with a static readonly field of its own type; no initializer or
 * static constructor assigns them, so every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyInvoker
    {
        internal static readonly AssemblyInvoker reasonCache;
    }

    internal sealed class AssemblyInvokerImageSerializer
    {
        protected internal static readonly AssemblyInvokerImageSerializer reasonCache;
    }

    internal sealed class AssemblyInvokerWindowDictionary
    {
        protected internal static readonly AssemblyInvokerWindowDictionary reasonCache;
    }
}
