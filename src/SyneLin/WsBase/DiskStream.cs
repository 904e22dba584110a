/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class DiskStream
{
    #region

    internal static readonly DiskStream activeVariable = null;

    #endregion
}
