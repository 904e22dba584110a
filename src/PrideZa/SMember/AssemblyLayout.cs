/*
 * Declares three sealed classes holding static readonly fields typed as themselves; nothing sets
 * these fields, so code reading them always receives null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyLayout
    {
        internal static readonly AssemblyLayout reasonCache;
    }

    internal sealed class AssemblyLayoutImageSerializer
    {
        protected internal static readonly AssemblyLayoutImageSerializer reasonCache;
    }

    internal sealed class AssemblyLayoutWindowDictionary
    {
        protected internal static readonly AssemblyLayoutWindowDictionary reasonCache;
    }
}
