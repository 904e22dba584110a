/*
 * One sealed class with a self-typed static readonly field that stays null.
 */
namespace PrideZa.SMember
{
    internal sealed class AssemblyImageSerializer
    {
        internal static readonly AssemblyImageSerializer reasonCache;
    }
}
