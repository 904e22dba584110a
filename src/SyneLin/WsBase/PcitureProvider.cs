/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class PcitureProvider
{
        #region

        protected internal static readonly PcitureProvider activeVariable = null;

        #endregion
}
