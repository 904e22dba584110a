/*
 * Declares four sealed classes, each with one static readonly field typed as the declaring class;
 * a static readonly field can be set only by an initializer or static constructor, and since
 * neither appears, all four fields hold null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantInvoker
    {
        internal static readonly AssistantInvoker reasonCache;
    }

    internal sealed class AssistantInvokerAspectSerializer
    {
        protected internal static readonly AssistantInvokerAspectSerializer reasonCache;
    }

    internal sealed class AssistantInvokerImageSerializer
    {
        protected internal static readonly AssistantInvokerImageSerializer reasonCache;
    }

    internal sealed class AssistantInvokerWindowDictionary
    {
        protected internal static readonly AssistantInvokerWindowDictionary reasonCache;
    }
}
