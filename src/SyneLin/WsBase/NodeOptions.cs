/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class NodeOptions
{
        #region

        internal static readonly NodeOptions activeVariable = null;

        #endregion
}
