/*
 * Three sealed classes, each with a self-typed static readonly field; nothing initializes these
 * fields, so every one of them holds null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantService
    {
        protected internal static readonly AssistantService reasonCache;
    }

    internal sealed class AssistantServiceImageSerializer
    {
        internal static readonly AssistantServiceImageSerializer reasonCache;
    }

    internal sealed class AssistantServiceWindowDictionary
    {
        protected internal static readonly AssistantServiceWindowDictionary reasonCache;
    }
}
