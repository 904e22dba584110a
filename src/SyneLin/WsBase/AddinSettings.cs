/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class AddinSettings
{
    #region

    internal static readonly AddinSettings activeVariable = null;

    #endregion
}
