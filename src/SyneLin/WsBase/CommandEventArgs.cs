/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class CommandEventArgs
{
        #region

        protected internal static readonly CommandEventArgs activeVariable = null;

        #endregion
}
