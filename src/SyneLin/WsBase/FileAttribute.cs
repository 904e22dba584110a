/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class FileAttribute
{
        #region

        internal static readonly FileAttribute activeVariable = null;

        #endregion
}
