/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class QueueProvider
{
        #region

        internal static readonly QueueProvider activeVariable = null;

        #endregion
}
