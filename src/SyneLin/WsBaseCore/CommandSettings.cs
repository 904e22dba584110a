/*
 * Sealed class whose only member is a static self reference that stays null.
 */
using System.ComponentModel.Design;
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class CommandSettings
    {
        internal static readonly CommandSettings queryDisposed;
    }
}
