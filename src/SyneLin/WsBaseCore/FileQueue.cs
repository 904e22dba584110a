/*
 * Sealed class whose only member is a static readonly self reference, which stays null.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace SyneLin.WsBaseCore
{
    internal sealed class FileQueue
    {
        protected internal static readonly FileQueue queryDisposed;
    }
}
