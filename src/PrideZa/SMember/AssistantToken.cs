/*
 * Declares four sealed classes, each with a static readonly field typed as the declaring class;
 * such a field can be set only by an initializer or static constructor, and since none is present,
 * all four fields read null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantToken
    {
        protected internal static readonly AssistantToken reasonCache;
    }

    internal sealed class AssistantTokenAspectSerializer
    {
        internal static readonly AssistantTokenAspectSerializer reasonCache;
    }

    internal sealed class AssistantTokenImageSerializer
    {
        protected internal static readonly AssistantTokenImageSerializer reasonCache;
    }

    internal sealed class AssistantTokenWindowDictionary
    {
        protected internal static readonly AssistantTokenWindowDictionary reasonCache;
    }
}
