/*
 * Sealed class whose lone internal static self-typed field reads null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class PcitureLayout
    {
        internal static readonly PcitureLayout queryDisposed;
    }
}
