/*
 * Three sealed classes each declare a static readonly field typed as the class itself; with no
 * initializer or static constructor, all three remain null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantSettingsAspectSerializer
    {
        internal static readonly AssistantSettingsAspectSerializer reasonCache;
    }

    internal sealed class AssistantSettingsImageSerializer
    {
        protected internal static readonly AssistantSettingsImageSerializer reasonCache;
    }

    internal sealed class AssistantSettingsWindowDictionary
    {
        internal static readonly AssistantSettingsWindowDictionary reasonCache;
    }
}
