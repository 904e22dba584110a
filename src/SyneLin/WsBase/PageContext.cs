/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;
        
internal sealed class PageContext
{
        #region

        internal static readonly PageContext activeVariable = null;

        #endregion
}
