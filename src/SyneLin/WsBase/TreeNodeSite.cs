/*
 * Internal sealed type holding nothing but a static read-only field set to null.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class TreeNodeSite
{
        #region

        internal static readonly TreeNodeSite activeVariable = null;

        #endregion
}
