/*
 * One sealed class with a static readonly self-typed field that stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssistantImageSerializer
    {
        internal static readonly AssistantImageSerializer reasonCache;
    }
}
