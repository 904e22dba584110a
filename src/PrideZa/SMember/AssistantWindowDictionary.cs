/*
 * One sealed class whose self-typed static readonly field stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantWindowDictionary
    {
        protected internal static readonly AssistantWindowDictionary reasonCache;
    }
}
