/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class BookmarkDesigner
{
    #region

    protected internal static readonly BookmarkDesigner activeVariable = null;

    #endregion
}
