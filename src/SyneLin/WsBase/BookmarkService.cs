/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class BookmarkService
{
    #region

    internal static readonly BookmarkService activeVariable = null;

    #endregion
}
