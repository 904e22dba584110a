/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class ConditionInfo
{
    #region

    protected internal static readonly ConditionInfo activeVariable = null;

    #endregion
}
