/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class DirectoryHelper
{
        #region

        protected internal static readonly DirectoryHelper activeVariable = null;

        #endregion
}
