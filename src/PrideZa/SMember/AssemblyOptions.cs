/*
 * Three sealed classes, each with a self-typed static readonly field; no initializer or static
 * constructor assigns it, so the field stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyOptions
    {
        internal static readonly AssemblyOptions reasonCache;
    }

    internal sealed class AssemblyOptionsImageSerializer
    {
        protected internal static readonly AssemblyOptionsImageSerializer reasonCache;
    }

    internal sealed class AssemblyOptionsWindowDictionary
    {
        internal static readonly AssemblyOptionsWindowDictionary reasonCache;
    }
}
