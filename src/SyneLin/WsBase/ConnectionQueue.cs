/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class ConnectionQueue
{
        #region

        internal static readonly ConnectionQueue activeVariable = null;

        #endregion
}
