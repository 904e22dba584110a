/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class BookmarkContext
{
    #region

    internal static readonly BookmarkContext activeVariable = null;

    #endregion
}
