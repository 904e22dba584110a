/*
 * Sealed class containing a single static field of its own type, unassigned.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class NodeInfo
    {
        internal static readonly NodeInfo queryDisposed;
    }
}
