/*
 * Declares three sealed classes, each with a static readonly field typed as itself; no code
 * assigns these fields, so they hold null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyStack
    {
        internal static readonly AssemblyStack reasonCache;
    }

    internal sealed class AssemblyStackImageSerializer
    {
        protected internal static readonly AssemblyStackImageSerializer reasonCache;
    }

    internal sealed class AssemblyStackWindowDictionary
    {
        internal static readonly AssemblyStackWindowDictionary reasonCache;
    }
}
