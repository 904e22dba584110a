/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class AddinResolver
{
    #region

    protected internal static readonly AddinResolver activeVariable = null;

    #endregion
}
