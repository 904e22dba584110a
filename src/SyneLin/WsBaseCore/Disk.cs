/*
 * Sealed class with only an internal static field of its own type, null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class Disk
    {
        internal static readonly Disk queryDisposed;
    }
}
