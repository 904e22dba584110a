/*
 * Sealed class with an internal static self reference left null.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBaseCore
{
    internal sealed class ServerInvoker
    {
        internal static readonly ServerInvoker queryDisposed;
    }
}
