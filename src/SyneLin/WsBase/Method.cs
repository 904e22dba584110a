/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class Method
{
        #region

        internal static readonly Method activeVariable = null;

        #endregion
}
