/*
 * Declares three sealed classes each holding a static readonly field typed as the class; nothing
 * sets these fields, so all of them read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantCollection
    {
        internal static readonly AssistantCollection reasonCache;
    }

    internal sealed class AssistantCollectionImageSerializer
    {
        protected internal static readonly AssistantCollectionImageSerializer reasonCache;
    }

    internal sealed class AssistantCollectionWindowDictionary
    {
        protected internal static readonly AssistantCollectionWindowDictionary reasonCache;
    }
}
