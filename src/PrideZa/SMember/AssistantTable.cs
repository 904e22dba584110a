/*
 * Three sealed classes each hold a static readonly field typed as themselves; nothing assigns
 * these fields, so every read returns null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantTable
    {
        internal static readonly AssistantTable reasonCache;
    }

    internal sealed class AssistantTableImageSerializer
    {
        protected internal static readonly AssistantTableImageSerializer reasonCache;
    }

    internal sealed class AssistantTableWindowDictionary
    {
        protected internal static readonly AssistantTableWindowDictionary reasonCache;
    }
}
