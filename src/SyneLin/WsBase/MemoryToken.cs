/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
        
internal sealed class MemoryToken
{
        #region

        protected internal static readonly MemoryToken activeVariable = null;

        #endregion
}
