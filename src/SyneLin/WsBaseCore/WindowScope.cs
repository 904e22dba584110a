/*
 * Sealed class with one static field of its own type, left null.
 */
using System.Diagnostics.Contracts;

namespace SyneLin.WsBaseCore
{
    internal sealed class WindowScope
    {
        internal static readonly WindowScope queryDisposed;
    }
}
