/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class NodeSettings
{
        #region

        internal static readonly NodeSettings activeVariable = null;

        #endregion
}
