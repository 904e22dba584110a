/*
 * Declares three sealed classes, each carrying a static readonly field typed as itself; with no
 * initializer or static constructor, each field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyHelper
    {
        protected internal static readonly AssemblyHelper reasonCache;
    }

    internal sealed class AssemblyHelperImageSerializer
    {
        protected internal static readonly AssemblyHelperImageSerializer reasonCache;
    }

    internal sealed class AssemblyHelperWindowDictionary
    {
        internal static readonly AssemblyHelperWindowDictionary reasonCache;
    }
}
