/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class IconStream
{
    #region

    internal static readonly IconStream activeVariable = null;

    #endregion
}
