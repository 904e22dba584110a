/*
 * Declares three sealed classes, each carrying a static readonly field typed as itself; no
 * initializer or static constructor sets them, so all stay null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantResolver
    {
        protected internal static readonly AssistantResolver reasonCache;
    }

    internal sealed class AssistantResolverImageSerializer
    {
        internal static readonly AssistantResolverImageSerializer reasonCache;
    }

    internal sealed class AssistantResolverWindowDictionary
    {
        protected internal static readonly AssistantResolverWindowDictionary reasonCache;
    }
}
