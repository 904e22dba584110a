/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class FileCollection
{
        #region

        internal static readonly FileCollection activeVariable = null;

        #endregion
}
