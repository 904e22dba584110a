/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class DomainService
{
    #region

    internal static readonly DomainService activeVariable = null;

    #endregion
}
