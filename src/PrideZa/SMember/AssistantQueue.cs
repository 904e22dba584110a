/*
 * Three sealed classes, each with a self-typed static readonly field that nothing assigns, so
 * every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantQueue
    {
        internal static readonly AssistantQueue reasonCache;
    }

    internal sealed class AssistantQueueImageSerializer
    {
        internal static readonly AssistantQueueImageSerializer reasonCache;
    }

    internal sealed class AssistantQueueWindowDictionary
    {
        internal static readonly AssistantQueueWindowDictionary reasonCache;
    }
}
