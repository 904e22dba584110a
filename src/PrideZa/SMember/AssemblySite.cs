/*
 * Three sealed classes each carry a self-typed static readonly field with no initializer and no
 * static constructor, so each stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblySite
    {
        protected internal static readonly AssemblySite reasonCache;
    }

    internal sealed class AssemblySiteImageSerializer
    {
        protected internal static readonly AssemblySiteImageSerializer reasonCache;
    }

    internal sealed class AssemblySiteWindowDictionary
    {
        protected internal static readonly AssemblySiteWindowDictionary reasonCache;
    }
}
