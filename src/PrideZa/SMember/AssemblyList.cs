/*
 * Three sealed classes, each declaring a self-typed static readonly field with no initializer and
 * no static constructor, leaving every field null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyList
    {
        protected internal static readonly AssemblyList reasonCache;
    }

    internal sealed class AssemblyListImageSerializer
    {
        protected internal static readonly AssemblyListImageSerializer reasonCache;
    }

    internal sealed class AssemblyListWindowDictionary
    {
        protected internal static readonly AssemblyListWindowDictionary reasonCache;
    }
}
