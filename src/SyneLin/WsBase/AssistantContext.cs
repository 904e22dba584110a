/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;

internal sealed class AssistantContext
{
    #region

    internal static readonly AssistantContext activeVariable = null;

    #endregion
}
