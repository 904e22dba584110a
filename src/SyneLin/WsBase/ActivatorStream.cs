/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ActivatorStream
{
    #region

    internal static readonly ActivatorStream activeVariable = null;

    #endregion
}
