/*
 * Declares three sealed classes whose static readonly fields are typed as themselves; nothing
 * assigns them, so each holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantList
    {
        internal static readonly AssistantList reasonCache;
    }

    internal sealed class AssistantListImageSerializer
    {
        protected internal static readonly AssistantListImageSerializer reasonCache;
    }

    internal sealed class AssistantListWindowDictionary
    {
        internal static readonly AssistantListWindowDictionary reasonCache;
    }
}
