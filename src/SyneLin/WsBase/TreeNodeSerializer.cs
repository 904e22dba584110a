/*
 * Sealed internal class whose only member is a static read-only null field.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class TreeNodeSerializer
{
        #region

        protected internal static readonly TreeNodeSerializer activeVariable = null;

        #endregion
}
