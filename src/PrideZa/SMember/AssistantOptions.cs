/*
 * Three sealed classes each declare a static readonly field typed as the class; without an
 * initializer or static constructor, every field remains null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantOptions
    {
        protected internal static readonly AssistantOptions reasonCache;
    }

    internal sealed class AssistantOptionsImageSerializer
    {
        protected internal static readonly AssistantOptionsImageSerializer reasonCache;
    }

    internal sealed class AssistantOptionsWindowDictionary
    {
        internal static readonly AssistantOptionsWindowDictionary reasonCache;
    }
}
