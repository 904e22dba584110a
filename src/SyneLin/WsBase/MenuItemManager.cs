/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class MenuItemManager
{
        #region

        protected internal static readonly MenuItemManager activeVariable = null;

        #endregion
}
