/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class ActionInfo
{
    #region

    internal static readonly ActionInfo activeVariable = null;

    #endregion
}
