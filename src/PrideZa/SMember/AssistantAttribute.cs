/*
 * Three sealed classes, each declaring a static readonly field of its own type; as no initializer
 * or static constructor exists, every field keeps its default null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantAttribute
    {
        protected internal static readonly AssistantAttribute reasonCache;
    }

    internal sealed class AssistantAttributeImageSerializer
    {
        protected internal static readonly AssistantAttributeImageSerializer reasonCache;
    }

    internal sealed class AssistantAttributeWindowDictionary
    {
        protected internal static readonly AssistantAttributeWindowDictionary reasonCache;
    }
}
