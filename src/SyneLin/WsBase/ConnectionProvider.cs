/*
 * Sealed internal class whose only member is a static read-only null field.
 */
using System.Management;

namespace SyneLin.WsBase;

internal sealed class ConnectionProvider
{
        #region

        internal static readonly ConnectionProvider activeVariable = null;

        #endregion
}
