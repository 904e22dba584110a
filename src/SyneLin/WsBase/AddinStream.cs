/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;
    
internal sealed class AddinStream
{
    #region

    protected internal static readonly AddinStream activeVariable = null;

    #endregion
}
