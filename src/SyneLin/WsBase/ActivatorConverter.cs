/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class ActivatorConverter
{
        #region

        internal static readonly ActivatorConverter activeVariable = null;

        #endregion
}
