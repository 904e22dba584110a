/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class DeploymentEditor
{
        #region

        internal static readonly DeploymentEditor activeVariable = null;

        #endregion
}
