/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using System.Xml.XPath;

namespace SyneLin.WsBase;

internal sealed class AddinProvider
{
    #region

    protected internal static readonly AddinProvider activeVariable = null;

    #endregion
}
