/*
 * Declares three sealed classes, each holding a self-typed static readonly field that nothing
 * assigns, so every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantSite
    {
        internal static readonly AssistantSite reasonCache;
    }

    internal sealed class AssistantSiteImageSerializer
    {
        internal static readonly AssistantSiteImageSerializer reasonCache;
    }

    internal sealed class AssistantSiteWindowDictionary
    {
        protected internal static readonly AssistantSiteWindowDictionary reasonCache;
    }
}
