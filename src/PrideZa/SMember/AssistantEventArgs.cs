/*
 * Declares three sealed classes with static readonly fields typed as their own classes; nothing
 * assigns these fields, so each reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantEventArgs
    {
        internal static readonly AssistantEventArgs reasonCache;
    }

    internal sealed class AssistantEventArgsImageSerializer
    {
        protected internal static readonly AssistantEventArgsImageSerializer reasonCache;
    }

    internal sealed class AssistantEventArgsWindowDictionary
    {
        internal static readonly AssistantEventArgsWindowDictionary reasonCache;
    }
}
