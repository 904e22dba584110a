/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class GroupDictionary
{
        #region

        protected internal static readonly GroupDictionary activeVariable = null;

        #endregion
}
