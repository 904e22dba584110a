/*
 * Declares three sealed classes, each carrying one static readonly field of its own type; no code
 * sets these fields, so each holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantConverter
    {
        internal static readonly AssistantConverter reasonCache;
    }

    internal sealed class AssistantConverterImageSerializer
    {
        protected internal static readonly AssistantConverterImageSerializer reasonCache;
    }

    internal sealed class AssistantConverterWindowDictionary
    {
        internal static readonly AssistantConverterWindowDictionary reasonCache;
    }
}
