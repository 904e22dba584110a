/*
 * Sealed internal class whose only member is a static read-only null field.
 */
using SyneLin.WsBase;

namespace SyneLin.WsBase;

internal sealed class DialogQueue
{
        #region

        internal static readonly DialogQueue activeVariable = null;

        #endregion
}
