/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class DatabaseInvoker
{
        #region

        internal static readonly DatabaseInvoker activeVariable = null;

        #endregion
}
