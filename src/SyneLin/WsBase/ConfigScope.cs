/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ConfigScope
{
    #region

    protected internal static readonly ConfigScope activeVariable = null;

    #endregion
}
