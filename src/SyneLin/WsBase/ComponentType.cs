/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class ComponentType
{
    #region

    protected internal static readonly ComponentType activeVariable = null;

    #endregion
}
