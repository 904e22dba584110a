/*
 * Sealed class containing only an internal static self reference, left null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class DirectoryInvoker
    {
        internal static readonly DirectoryInvoker queryDisposed;
    }
}
