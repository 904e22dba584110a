/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
namespace SyneLin.WsBase;
    
internal sealed class AspectConverter
{
    #region

    protected internal static readonly AspectConverter activeVariable = null;

    #endregion
}
