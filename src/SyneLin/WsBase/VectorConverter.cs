/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class VectorConverter
{
        #region

        internal static readonly VectorConverter activeVariable = null;

        #endregion
}
