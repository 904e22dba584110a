/*
 * Declares three sealed classes with static readonly fields of their own types; nothing assigns
 * these fields, so every read yields null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyTree
    {
        internal static readonly AssemblyTree reasonCache;
    }

    internal sealed class AssemblyTreeImageSerializer
    {
        protected internal static readonly AssemblyTreeImageSerializer reasonCache;
    }

    internal sealed class AssemblyTreeWindowDictionary
    {
        internal static readonly AssemblyTreeWindowDictionary reasonCache;
    }
}
