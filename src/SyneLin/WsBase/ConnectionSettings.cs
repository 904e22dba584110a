/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
using System.Runtime;

namespace SyneLin.WsBase;
        
internal sealed class ConnectionSettings
{
    #region

    protected internal static readonly ConnectionSettings activeVariable = null;

    #endregion
}
