/*
 * In a sealed class, protected internal grants the same access as internal; this field stays null.
 */
namespace SyneLin.WsBaseCore
{
    internal sealed class BookmarkQueue
    {
        protected internal static readonly BookmarkQueue queryDisposed;
    }
}
