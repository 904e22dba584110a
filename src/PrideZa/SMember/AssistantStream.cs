/*
 * Declares three sealed classes with self-typed static readonly fields; lacking initializers and
 * static constructors, each of these fields holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantStream
    {
        protected internal static readonly AssistantStream reasonCache;
    }

    internal sealed class AssistantStreamImageSerializer
    {
        internal static readonly AssistantStreamImageSerializer reasonCache;
    }

    internal sealed class AssistantStreamWindowDictionary
    {
        protected internal static readonly AssistantStreamWindowDictionary reasonCache;
    }
}
