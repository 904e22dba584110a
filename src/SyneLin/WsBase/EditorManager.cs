/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class EditorManager
{
    #region

    protected internal static readonly EditorManager activeVariable = null;

    #endregion
}
