/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class SymbolTable
{
        #region

        internal static readonly SymbolTable activeVariable = null;

        #endregion
}
