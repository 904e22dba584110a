/*
 * Declares three sealed classes, each carrying one static readonly field of its own type; nothing
 * assigns these fields, so every read returns null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyProvider
    {
        protected internal static readonly AssemblyProvider reasonCache;
    }

    internal sealed class AssemblyProviderImageSerializer
    {
        protected internal static readonly AssemblyProviderImageSerializer reasonCache;
    }

    internal sealed class AssemblyProviderWindowDictionary
    {
        protected internal static readonly AssemblyProviderWindowDictionary reasonCache;
    }
}
