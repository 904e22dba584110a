/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class BitmapSettings
{
    #region

    protected internal static readonly BitmapSettings activeVariable = null;

    #endregion
}
