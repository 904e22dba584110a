/*
 * Declares three sealed classes, each with a static readonly field of its own type; since no
 * initializer or static constructor assigns them, each field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantProviderAspectSerializer
    {
        protected internal static readonly AssistantProviderAspectSerializer reasonCache;
    }

    internal sealed class AssistantProviderImageSerializer
    {
        internal static readonly AssistantProviderImageSerializer reasonCache;
    }

    internal sealed class AssistantProviderWindowDictionary
    {
        internal static readonly AssistantProviderWindowDictionary reasonCache;
    }
}
