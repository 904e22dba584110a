/*
 * Declares three sealed classes, each with a self-typed static readonly field; with no initializer
 * or static constructor, every field reads null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantInfo
    {
        protected internal static readonly AssistantInfo reasonCache;
    }

    internal sealed class AssistantInfoImageSerializer
    {
        protected internal static readonly AssistantInfoImageSerializer reasonCache;
    }

    internal sealed class AssistantInfoWindowDictionary
    {
        protected internal static readonly AssistantInfoWindowDictionary reasonCache;
    }
}
