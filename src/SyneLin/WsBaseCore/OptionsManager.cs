/*
 * Sealed class holding one internal static self-typed field, left null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class OptionsManager
    {
        internal static readonly OptionsManager queryDisposed;
    }
}
