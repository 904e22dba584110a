/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class IconScope
{
        #region

        internal static readonly IconScope activeVariable = null;

        #endregion
}
