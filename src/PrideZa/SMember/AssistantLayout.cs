/*
 * Three sealed classes each carry a static readonly field of their own type; no initializer or
 * static constructor sets it, so every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantLayout
    {
        internal static readonly AssistantLayout reasonCache;
    }

    internal sealed class AssistantLayoutImageSerializer
    {
        protected internal static readonly AssistantLayoutImageSerializer reasonCache;
    }

    internal sealed class AssistantLayoutWindowDictionary
    {
        protected internal static readonly AssistantLayoutWindowDictionary reasonCache;
    }
}
