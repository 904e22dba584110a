/*
 * Three sealed classes, each with a self-typed static readonly field; no initializer or static
 * constructor assigns it, leaving every field null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantContext
    {
        protected internal static readonly AssistantContext reasonCache;
    }

    internal sealed class AssistantContextImageSerializer
    {
        internal static readonly AssistantContextImageSerializer reasonCache;
    }

    internal sealed class AssistantContextWindowDictionary
    {
        protected internal static readonly AssistantContextWindowDictionary reasonCache;
    }
}
