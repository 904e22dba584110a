/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
        
internal sealed class GroupList
{
        #region

        protected internal static readonly GroupList activeVariable = null;

        #endregion
}
