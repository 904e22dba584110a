/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;

internal sealed class MemoryEditor
{
    #region

    protected internal static readonly MemoryEditor activeVariable = null;

    #endregion
}
