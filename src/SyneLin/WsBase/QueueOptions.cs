/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class QueueOptions
{
        #region

        internal static readonly QueueOptions activeVariable = null;
        #endregion
}
