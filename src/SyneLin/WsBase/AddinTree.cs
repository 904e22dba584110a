/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class AddinTree
{
    #region

    protected internal static readonly AddinTree activeVariable = null;

    #endregion
}
