/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class ActionList
{
    #region

    protected internal static readonly ActionList activeVariable = null;

    #endregion
}
