/*
 * Sealed class whose single static self-typed field is left at null.
 */
using System.Windows;
using System.Windows.Threading;

namespace SyneLin.WsBaseCore
{
    internal sealed class ProjectOptions
    {
        protected internal static readonly ProjectOptions queryDisposed;
    }
}
