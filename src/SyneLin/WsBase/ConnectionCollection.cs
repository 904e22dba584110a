/*
 * Declares a sealed internal class whose one static read-only reference is always null.
 */
using System.Net.Sockets;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase;

internal sealed class ConnectionCollection
{
        #region

        internal static readonly ConnectionCollection activeVariable = null;

        #endregion
}
