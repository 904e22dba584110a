/*
 * Three sealed classes, each with a self-typed static readonly field lacking any initializer or
 * static constructor, so it stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantLoader
    {
        internal static readonly AssistantLoader reasonCache;
    }

    internal sealed class AssistantLoaderImageSerializer
    {
        internal static readonly AssistantLoaderImageSerializer reasonCache;
    }

    internal sealed class AssistantLoaderWindowDictionary
    {
        protected internal static readonly AssistantLoaderWindowDictionary reasonCache;
    }
}
