/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class EmulatorSettings
{
    #region

    protected internal static readonly EmulatorSettings activeVariable = null;

    #endregion
}
