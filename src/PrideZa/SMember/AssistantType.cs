/*
 * Declares three sealed classes with static readonly fields of their own types; nothing assigns
 * them, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantType
    {
        internal static readonly AssistantType reasonCache;
    }

    internal sealed class AssistantTypeImageSerializer
    {
        protected internal static readonly AssistantTypeImageSerializer reasonCache;
    }

    internal sealed class AssistantTypeWindowDictionary
    {
        protected internal static readonly AssistantTypeWindowDictionary reasonCache;
    }
}
