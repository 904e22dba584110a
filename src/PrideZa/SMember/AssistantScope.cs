/*
 * Three sealed classes each hold one static readonly field of their own type; lacking any
 * initializer or static constructor, every one of these fields keeps null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantScopeAspectSerializer
    {
        internal static readonly AssistantScopeAspectSerializer reasonCache;
    }

    internal sealed class AssistantScopeImageSerializer
    {
        protected internal static readonly AssistantScopeImageSerializer reasonCache;
    }

    internal sealed class AssistantScopeWindowDictionary
    {
        protected internal static readonly AssistantScopeWindowDictionary reasonCache;
    }
}
