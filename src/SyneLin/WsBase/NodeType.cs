/*
 * Sealed internal class whose only member is a static read-only null field.
 */
namespace SyneLin.WsBase;

internal sealed class NodeType
{
        #region

        internal static readonly NodeType activeVariable = null;

        #endregion
}
