/*
 * Declares three sealed classes, each holding one static readonly field of its own type; no code
 * assigns these fields, so all read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantManager
    {
        protected internal static readonly AssistantManager reasonCache;
    }

    internal sealed class AssistantManagerImageSerializer
    {
        internal static readonly AssistantManagerImageSerializer reasonCache;
    }

    internal sealed class AssistantManagerWindowDictionary
    {
        protected internal static readonly AssistantManagerWindowDictionary reasonCache;
    }
}
