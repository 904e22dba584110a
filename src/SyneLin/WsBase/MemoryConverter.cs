/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;
        
internal sealed class MemoryConverter
{
        #region

        internal static readonly MemoryConverter activeVariable = null;

        #endregion
}
