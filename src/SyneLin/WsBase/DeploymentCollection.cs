/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class DeploymentCollection
{
        #region

        protected internal static readonly DeploymentCollection activeVariable = null;

        #endregion
}
