/*
 * One sealed class whose self-typed static readonly field stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyWindowDictionary
    {
        protected internal static readonly AssemblyWindowDictionary reasonCache;
    }
}
