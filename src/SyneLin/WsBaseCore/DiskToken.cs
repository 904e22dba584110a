/*
 * Sealed class whose protected internal static self field is never assigned.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DiskToken
    {
        protected internal static readonly DiskToken queryDisposed;
    }
}
