/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ToolboxDictionary
{
        #region

        internal static readonly ToolboxDictionary activeVariable = null;

        #endregion
}
