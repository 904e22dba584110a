/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class FunctionInfo
{
        #region

        internal static readonly FunctionInfo activeVariable = null;

        #endregion
}
