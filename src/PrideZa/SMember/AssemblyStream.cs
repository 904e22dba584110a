/*
 * Three sealed classes, each declaring one static readonly field of its own type; because neither
 * an initializer nor a static constructor sets them, all three read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyStreamAspectSerializer
    {
        internal static readonly AssemblyStreamAspectSerializer reasonCache;
    }

    internal sealed class AssemblyStreamImageSerializer
    {
        protected internal static readonly AssemblyStreamImageSerializer reasonCache;
    }

    internal sealed class AssemblyStreamWindowDictionary
    {
        internal static readonly AssemblyStreamWindowDictionary reasonCache;
    }
}
