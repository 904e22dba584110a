/*
 * Declares three sealed classes whose static readonly fields, typed as their own classes, are
 * never assigned and hold null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblySet
    {
        protected internal static readonly AssemblySet reasonCache;
    }

    internal sealed class AssemblySetImageSerializer
    {
        internal static readonly AssemblySetImageSerializer reasonCache;
    }

    internal sealed class AssemblySetWindowDictionary
    {
        internal static readonly AssemblySetWindowDictionary reasonCache;
    }
}
