/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class ContextScope
{
        #region

        protected internal static readonly ContextScope activeVariable = null;

        #endregion
}
