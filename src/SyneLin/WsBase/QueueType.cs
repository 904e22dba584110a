/*
 * Sealed internal class whose only member is a static read-only field, which is always null.
 */
using SyneLin.WsBase;
using DelegateCommand = Prism.Commands.DelegateCommand;

namespace SyneLin.WsBase;

internal sealed class QueueType
{
        #region

        internal static readonly QueueType activeVariable = null;

        #endregion
}
