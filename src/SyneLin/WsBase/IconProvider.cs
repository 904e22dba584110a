/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class IconProvider
{
        #region

        protected internal static readonly IconProvider activeVariable = null;

        #endregion
}
