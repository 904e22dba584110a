/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class PaneToken
{
        #region

        protected internal static readonly PaneToken activeVariable = null;

        #endregion
}
