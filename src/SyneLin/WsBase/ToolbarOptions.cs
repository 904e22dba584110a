/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ToolbarOptions
{
        #region

        internal static readonly ToolbarOptions activeVariable = null;

        #endregion
}
