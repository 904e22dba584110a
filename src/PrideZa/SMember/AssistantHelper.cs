/*
 * Three sealed classes, each with a static readonly field of its own type that nothing assigns, so
 * each field holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantHelper
    {
        internal static readonly AssistantHelper reasonCache;
    }

    internal sealed class AssistantHelperImageSerializer
    {
        protected internal static readonly AssistantHelperImageSerializer reasonCache;
    }

    internal sealed class AssistantHelperWindowDictionary
    {
        internal static readonly AssistantHelperWindowDictionary reasonCache;
    }
}
