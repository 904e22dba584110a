/*
 * Sealed class containing only a static self reference that nothing assigns.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class PathLoader
    {
        protected internal static readonly PathLoader queryDisposed;
    }
}
