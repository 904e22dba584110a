/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class MenuItemDictionary
{
        #region

        internal static readonly MenuItemDictionary activeVariable = null;

        #endregion
}
