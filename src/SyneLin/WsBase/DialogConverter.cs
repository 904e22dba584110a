/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class DialogConverter
{
        #region

        protected internal static readonly DialogConverter activeVariable = null;

        #endregion
}
