/*
 * Sealed class whose sole member is a static readonly field of its own type, which stays null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace SyneLin.WsBaseCore
{
    internal sealed class FormEventArgs
    {
        protected internal static readonly FormEventArgs queryDisposed;
    }
}
