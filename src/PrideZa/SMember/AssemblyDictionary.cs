/*
 * Three sealed classes each declare one static readonly field typed as the class itself; nothing
 * assigns these fields, so reading any of them yields null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyDictionary
    {
        protected internal static readonly AssemblyDictionary reasonCache;
    }

    internal sealed class AssemblyDictionaryImageSerializer
    {
        protected internal static readonly AssemblyDictionaryImageSerializer reasonCache;
    }

    internal sealed class AssemblyDictionaryWindowDictionary
    {
        protected internal static readonly AssemblyDictionaryWindowDictionary reasonCache;
    }
}
