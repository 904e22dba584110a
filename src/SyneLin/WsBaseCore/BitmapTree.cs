/*
 * Sealed class holding only a static field of its own type, never set.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class BitmapTree
    {
        internal static readonly BitmapTree queryDisposed;
    }
}
