/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ResourceList
{
        #region

        protected internal static readonly ResourceList activeVariable = null;

        #endregion
}
