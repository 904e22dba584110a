/*
 * Sealed internal class with no members beyond one static read-only field, which is always null.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SyneLin.WsBase;

internal sealed class WindowManager
{
        #region

        protected internal static readonly WindowManager activeVariable = null;

        #endregion
}
