/*
 * Three sealed classes, each with a self-typed static readonly field that no initializer or static
 * constructor sets, so it stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantTree
    {
        internal static readonly AssistantTree reasonCache;
    }

    internal sealed class AssistantTreeImageSerializer
    {
        internal static readonly AssistantTreeImageSerializer reasonCache;
    }

    internal sealed class AssistantTreeWindowDictionary
    {
        protected internal static readonly AssistantTreeWindowDictionary reasonCache;
    }
}
