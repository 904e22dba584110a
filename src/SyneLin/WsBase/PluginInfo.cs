/*
 * Declares a sealed internal class with one static read-only reference that stays null.
 */
namespace SyneLin.WsBase;
        
internal sealed class PluginInfo
{
    #region

    protected internal static readonly PluginInfo activeVariable = null;

    #endregion
}
