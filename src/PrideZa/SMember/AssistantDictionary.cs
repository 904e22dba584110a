/*
 * Declares three sealed classes, each with one static readonly field of its own type; since no
 * initializer or static constructor assigns them, all three fields read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantDictionaryAspectSerializer
    {
        protected internal static readonly AssistantDictionaryAspectSerializer reasonCache;
    }

    internal sealed class AssistantDictionaryImageSerializer
    {
        protected internal static readonly AssistantDictionaryImageSerializer reasonCache;
    }

    internal sealed class AssistantDictionaryWindowDictionary
    {
        internal static readonly AssistantDictionaryWindowDictionary reasonCache;
    }
}
