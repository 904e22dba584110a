/*
 * Sealed class with no instance state; its single static read-only field stays null.
 */
using System.Runtime;

namespace SyneLin.WsBase;

internal sealed class EmulatorSerializer
{
        #region

        protected internal static readonly EmulatorSerializer activeVariable = null;

        #endregion
}
