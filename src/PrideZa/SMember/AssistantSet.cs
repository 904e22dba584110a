/*
 * Declares three sealed classes with static readonly fields of their own types; no code assigns
 * them, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantSet
    {
        protected internal static readonly AssistantSet reasonCache;
    }

    internal sealed class AssistantSetImageSerializer
    {
        protected internal static readonly AssistantSetImageSerializer reasonCache;
    }

    internal sealed class AssistantSetWindowDictionary
    {
        internal static readonly AssistantSetWindowDictionary reasonCache;
    }
}
