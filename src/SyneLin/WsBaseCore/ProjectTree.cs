/*
 * Sealed class with an internal static self reference that reads null.
 */
using System.Windows;

namespace SyneLin.WsBaseCore
{
    internal sealed class ProjectTree
    {
        internal static readonly ProjectTree queryDisposed;
    }
}
