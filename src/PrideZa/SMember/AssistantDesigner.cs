/*
 * Three sealed classes each declare a static readonly field typed as the class itself; lacking an
 * initializer or static constructor, every field remains null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantDesigner
    {
        protected internal static readonly AssistantDesigner reasonCache;
    }

    internal sealed class AssistantDesignerImageSerializer
    {
        protected internal static readonly AssistantDesignerImageSerializer reasonCache;
    }

    internal sealed class AssistantDesignerWindowDictionary
    {
        protected internal static readonly AssistantDesignerWindowDictionary reasonCache;
    }
}
