/*
 * Three sealed classes, each carrying a static readonly field of its own type; no initializer or
 * static constructor sets it, so each stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantStack
    {
        protected internal static readonly AssistantStack reasonCache;
    }

    internal sealed class AssistantStackImageSerializer
    {
        protected internal static readonly AssistantStackImageSerializer reasonCache;
    }

    internal sealed class AssistantStackWindowDictionary
    {
        internal static readonly AssistantStackWindowDictionary reasonCache;
    }
}
