/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
namespace SyneLin.WsBase;

internal sealed class ConfigEventArgs
{
    #region

    protected internal static readonly ConfigEventArgs activeVariable = null;

    #endregion
}
