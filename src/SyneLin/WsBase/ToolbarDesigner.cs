/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class ToolbarDesigner
{
        #region

        protected internal static readonly ToolbarDesigner activeVariable = null;

        #endregion
}
