/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class TextFileSet
{
        #region

        protected internal static readonly TextFileSet activeVariable = null;

        #endregion
}
